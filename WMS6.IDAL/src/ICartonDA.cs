using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for carton.</summary>
    public interface ICartonDA
    {
        /// <summary>Returns true when a carton of the given carton group exists.</summary>
        bool CheckCartonUniqueByCartonGroup(string cartonGroup, string whLoginID);

        /// <summary>Returns true when a carton of the given carton group exists.</summary>
        bool CheckCartonUniqueByCartonGroup(DataBase dataBase, DbTransaction tran, string cartonGroup, string whLoginID);

        /// <summary>Returns true when a carton of the given carton type exists.</summary>
        bool CheckCartonUniqueByCartonType(DataBase dataBase, DbTransaction tran, string containerType, string whLoginID);

        /// <summary>Deletes the carton rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteCarton(DataBase dataBase, DbTransaction tran, List<string> cartonIDs, List<string> dataBaseID);

        /// <summary>Returns all carton rows.</summary>
        DataSet GetAllCarton(string whLoginID);

        /// <summary>Returns the carton with the given ID.</summary>
        CartonInfo GetCartonByID(string cartonID, string whLoginID);

        /// <summary>Returns the carton with the given ID.</summary>
        CartonInfo GetCartonByID(DataBase dataBase, DbTransaction tran, string cartonID, string whLoginID);

        /// <summary>Returns the carton rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetCartonByQueryList(List<string> sqlWhere, CartonQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the carton in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertCarton(DataBase dataBase, DbTransaction tran, CartonInfo cartonInfo, List<string> dataBaseID);

        /// <summary>Updates the carton in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateCarton(DataBase dataBase, DbTransaction tran, CartonInfo cartonInfo, List<string> dataBaseID);
    }
}
