using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for location.</summary>
    public interface ILocationDA
    {
        /// <summary>Returns true when the location ID already exists.</summary>
        bool CheckLocationIDUnique(string locationID, string whLoginID);

        /// <summary>Returns true when the location ID already exists.</summary>
        bool CheckLocationIDUnique(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID);

        /// <summary>Deletes the location rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLocation(DataBase dataBase, DbTransaction tran, List<string> locationIDs, List<string> dataBaseID);

        /// <summary>Sets the hold status of a location; returns the affected row count.</summary>
        int ExecuteLocationHold(DataBase dataBase, DbTransaction tran, string holdStatus, string updatedBy, string loc, string whLoginID);

        /// <summary>Returns all location rows.</summary>
        DataSet GetAllLocation(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the location with the given ID.</summary>
        LocationInfo GetLocationByID(string locationID, string whLoginID);

        /// <summary>Returns the location with the given ID.</summary>
        LocationInfo GetLocationByID(string locationID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the location with the given ID.</summary>
        LocationInfo GetLocationByID(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID);

        /// <summary>Returns the location with the given ID.</summary>
        LocationInfo GetLocationByID(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the location rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLocationByQueryList(List<string> sqlWhere, LocationQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the location; returns the affected row count.</summary>
        int InsertLocation(DataBase dataBase, DbTransaction tran, LocationInfo locationInfo, string whLoginID);

        /// <summary>Updates the location in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLocation(DataBase dataBase, DbTransaction tran, LocationInfo locationInfo, List<string> dataBaseID);
    }
}
