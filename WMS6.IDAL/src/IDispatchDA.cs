using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for dispatch.</summary>
    public interface IDispatchDA
    {
        /// <summary>Checks whether the dispatch ID already exists.</summary>
        bool CheckDispatchIDUnique(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID);

        /// <summary>Deletes dispatch.</summary>
        int DeleteDispatch(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Gets all dispatch records.</summary>
        DataSet GetAllDispatch(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets dispatch by ID.</summary>
        DispatchInfo GetDispatchByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets dispatch by ID.</summary>
        DispatchInfo GetDispatchByID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the dispatch records matching the query conditions.</summary>
        DataSet GetDispatchByQueryList(List<string> sqlList, DispatchQueryEntity dispatchQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts dispatch.</summary>
        int InsertDispatch(DataBase dataBase, DbTransaction tran, DispatchInfo dispatchInfo, List<string> dataBaseID);

        /// <summary>Updates dispatch.</summary>
        int UpdateDispatch(DispatchInfo dispatchInfo, List<string> dataBaseID);

        /// <summary>Updates dispatch.</summary>
        int UpdateDispatch(DataBase dataBase, DbTransaction tran, DispatchInfo dispatchInfo, List<string> dataBaseID);
    }
}
