using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for carrier.</summary>
    public interface ICarrierDA
    {
        /// <summary>Returns true when the current user may use the given carrier.</summary>
        bool CheckAuthorizationCarrierUserID(string carrierID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the current user may use the given carrier.</summary>
        bool CheckAuthorizationCarrierUserID(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the current user may use the given carrier.</summary>
        bool CheckAuthorizationCarrierUserID(DbConnection conn, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the carrier ID already exists.</summary>
        bool CheckCarrierIDUnique(string carrierID, string whLoginID);

        /// <summary>Returns true when the carrier ID already exists.</summary>
        bool CheckCarrierIDUnique(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID);

        /// <summary>Returns true when the carrier ID already exists.</summary>
        bool CheckCarrierIDUnique(DbConnection conn, DbTransaction tran, string carrierID, string whLoginID);

        /// <summary>Deletes the carrier rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteCarrier(DataBase dataBase, DbTransaction tran, List<string> carrierIDs, List<string> dataBaseID);

        /// <summary>Returns all carrier rows.</summary>
        DataSet GetAllCarrier(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the carrier with the given ID.</summary>
        CarrierInfo GetCarrierByID(string carrierID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the carrier with the given ID.</summary>
        CarrierInfo GetCarrierByID(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the carrier rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetCarrierByQueryList(List<string> sqlWhere, CarrierQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the carrier in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertCarrier(DataBase dataBase, DbTransaction tran, CarrierInfo carrierInfo, List<string> dataBaseID);

        /// <summary>Updates the carrier in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateCarrier(DataBase dataBase, DbTransaction tran, CarrierInfo carrierInfo, List<string> dataBaseID);
    }
}
