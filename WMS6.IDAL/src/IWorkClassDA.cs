using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for work class.</summary>
    public interface IWorkClassDA
    {
        /// <summary>Returns true when the work class ID already exists.</summary>
        bool CheckWorkClassIDUnique(DataBase dataBase, DbTransaction tran, string workClassID, string whLoginID);

        /// <summary>Deletes the work class rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteWorkClass(DataBase dataBase, DbTransaction tran, List<string> workClassIDs, List<string> dataBaseID);

        /// <summary>Returns all work class rows.</summary>
        DataSet GetAllWorkClass(string whLoginID);

        /// <summary>Returns the work class with the given ID.</summary>
        WorkClassInfo GetWorkClassByID(string workClassID, string whLoginID);

        /// <summary>Returns the work class with the given ID.</summary>
        WorkClassInfo GetWorkClassByID(DataBase dataBase, DbTransaction tran, string workClassID, string whLoginID);

        /// <summary>Returns the work class rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetWorkClassByQueryList(List<string> sqlWhere, WorkClassQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the work class in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertWorkClass(DataBase dataBase, DbTransaction tran, WorkClassInfo workClassInfo, List<string> dataBaseID);

        /// <summary>Updates the work class in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateWorkClass(DataBase dataBase, DbTransaction tran, WorkClassInfo workClassInfo, List<string> dataBaseID);
    }
}
