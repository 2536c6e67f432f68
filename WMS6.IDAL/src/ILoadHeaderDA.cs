using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for load header.</summary>
    public interface ILoadHeaderDA
    {
        /// <summary>Checks whether the load header ID already exists.</summary>
        bool CheckLoadHeaderIDUnique(string loadID, string whLoginID);

        /// <summary>Deletes load header.</summary>
        int DeleteLoadHeader(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all load header records.</summary>
        DataSet GetAllLoadHeader(string whLoginID);

        /// <summary>Gets load header by ID.</summary>
        LoadHeaderInfo GetLoadHeaderByID(string loadID, string whLoginID);

        /// <summary>Gets load header by ID.</summary>
        LoadHeaderInfo GetLoadHeaderByID(DataBase dataBase, DbTransaction tran, string loadID, string whLoginID);

        /// <summary>Gets the load header records matching the query conditions.</summary>
        DataSet GetLoadHeaderByQueryList(List<string> lstWhere, LoadHeaderQueryEntity loadHeaderQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts load header.</summary>
        int InsertLoadHeader(DataBase dataBase, DbTransaction tran, LoadHeaderInfo loadHeaderInfo, string whLoginID);

        /// <summary>Updates load and order status by load ID.</summary>
        string UpdateLoadAndOrderStatusByLoadID(DataBase dataBase, DbTransaction tran, string status, string loadID, string userID, string whLoginID);

        /// <summary>Updates load and order status by load ID.</summary>
        string UpdateLoadAndOrderStatusByLoadID(string status, string loadID, string userID, string whLoginID);

        /// <summary>Updates load header.</summary>
        int UpdateLoadHeader(DataBase dataBase, DbTransaction tran, LoadHeaderInfo loadHeaderInfo, string whLoginID);
    }
}
