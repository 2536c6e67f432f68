using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for physical request.
    /// </summary>
    public interface IPhysicalRequestDA
    {
        /// <summary>
        /// Deletes physical request (in the given transaction).
        /// </summary>
        int DeletePhysicalRequest(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all physical request records.
        /// </summary>
        DataSet GetAllPhysicalRequest(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical request by ID.
        /// </summary>
        PhysicalRequestInfo GetPhysicalRequestByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets physical request by ID (in the given transaction).
        /// </summary>
        PhysicalRequestInfo GetPhysicalRequestByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the physical request records matching the query conditions.
        /// </summary>
        DataSet GetPhysicalRequestByQueryList(List<string> sqlwhere, PhysicalRequestQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts physical request (in the given transaction).
        /// </summary>
        int InsertPhysicalRequest(DataBase dataBase, DbTransaction tran, PhysicalRequestInfo obj, string whLoginID);

        /// <summary>
        /// Selects inventory by physical request as a list (in the given transaction).
        /// </summary>
        List<PhysicalCountInventory> SelectInventoryByPhysicalRequest(DataBase dataBase, DbTransaction tran, List<string> sqlwhere, string userID, string whLoginID);

        /// <summary>
        /// Updates physical request (in the given transaction).
        /// </summary>
        int UpdatePhysicalRequest(DataBase dataBase, DbTransaction tran, PhysicalRequestInfo obj, string whLoginID);

        /// <summary>
        /// Updates physical request status (in the given transaction).
        /// </summary>
        int UpdatePhysicalRequestStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID);

        /// <summary>
        /// Updates physical request status.
        /// </summary>
        int UpdatePhysicalRequestStatus(string physicalRequestID, string status, string whLoginID);
    }
}
