using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for work center.</summary>
    public interface IWorkCenterDA
    {
        /// <summary>Returns true when the work center ID already exists.</summary>
        bool CheckWorkCenterIDUnique(DataBase dataBase, DbTransaction tran, string workCenterID, string whLoginID);

        /// <summary>Deletes the work center rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteWorkCenter(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Returns all work center rows.</summary>
        DataSet GetAllWorkCenter(string whLoginID);

        /// <summary>Returns the work center with the given ID.</summary>
        WorkCenterInfo GetWorkCenterByID(string workCenterID, string whLoginID);

        /// <summary>Returns the work center with the given ID.</summary>
        WorkCenterInfo GetWorkCenterByID(DataBase dataBase, DbTransaction tran, string workCenterID, string whLoginID);

        /// <summary>Returns the work center rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetWorkCenterByQueryList(List<string> sqlWhere, WorkCenterQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the work center in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertWorkCenter(DataBase dataBase, DbTransaction tran, WorkCenterInfo workCenterInfo, List<string> dataBaseID);

        /// <summary>Updates the work center in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateWorkCenter(DataBase dataBase, DbTransaction tran, WorkCenterInfo workCenterInfo, List<string> dataBaseID);
    }
}
