using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for cycle count request.
    /// </summary>
    public interface ICycleCountRequestDA
    {
        /// <summary>
        /// Deletes cycle count request (in the given transaction).
        /// </summary>
        int DeleteCycleCountRequest(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all cycle count request records.
        /// </summary>
        DataSet GetAllCycleCountRequest(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cycle count request by cycle count criteria as a list (in the given transaction).
        /// </summary>
        List<CycleCountRequestInfo> GetCycleCountRequestByCycleCountCriteria(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID);

        /// <summary>
        /// Gets cycle count request by ID.
        /// </summary>
        CycleCountRequestInfo GetCycleCountRequestByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cycle count request by ID (in the given transaction).
        /// </summary>
        CycleCountRequestInfo GetCycleCountRequestByID(DataBase dataBase, DbTransaction tran, string requestID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the cycle count request records matching the query conditions.
        /// </summary>
        DataSet GetCycleCountRequestByQueryList(List<string> queryList, CycleCountRequestQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts cycle count request (in the given transaction).
        /// </summary>
        int InsertCycleCountRequest(DataBase dataBase, DbTransaction tran, CycleCountRequestInfo obj, string whLoginID);

        /// <summary>
        /// Selects inventory by cycle request as a list (in the given transaction).
        /// </summary>
        List<CycleCountInventoryInfo> SelectInventoryByCycleRequest(DataBase dataBase, DbTransaction tran, List<string> where, string userID, string whLoginID);

        /// <summary>
        /// Updates cycle count request (in the given transaction).
        /// </summary>
        int UpdateCycleCountRequest(DataBase dataBase, DbTransaction tran, CycleCountRequestInfo obj, string whLoginID);

        /// <summary>
        /// Updates cycle count request status (in the given transaction).
        /// </summary>
        int UpdateCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string status, string cycleRequestID, string whLoginID);
    }
}
