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
    /// Data access for cycle count tag.
    /// </summary>
    public interface ICycleCountTagDA
    {
        /// <summary>
        /// Deletes cycle count tag (in the given transaction).
        /// </summary>
        int DeleteCycleCountTag(DataBase dataBase, DbTransaction tran, string releaseID, string tagNo, string whLoginID);

        /// <summary>
        /// Deletes cycle count tag by release ID (in the given transaction).
        /// </summary>
        int DeleteCycleCountTagByReleaseID(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets cycle count release status (in the given transaction).
        /// </summary>
        int GetCycleCountReleaseStatus(DataBase dataBase, DbTransaction tran, string releaseID, string cycleCountTagStatus, string whLoginID);

        /// <summary>
        /// Gets cycle count request status (in the given transaction).
        /// </summary>
        int GetCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string cycleRequestID, string cycleCountTagStatus, string whLoginID);

        /// <summary>
        /// Gets cycle count request status (in the given transaction).
        /// </summary>
        int GetCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string requestID, string releaseID, string cycleCountTagStatus, string whLoginID);

        /// <summary>
        /// Gets cycle count tag by ID.
        /// </summary>
        CycleCountTagInfo GetCycleCountTagByID(string releaseID, string tagNo, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cycle count tag by release ID as a list.
        /// </summary>
        List<CycleCountTagInfo> GetCycleCountTagByReleaseID(string releaseID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts cycle count tag (in the given transaction).
        /// </summary>
        int InsertCycleCountTag(DataBase dataBase, DbTransaction tran, CycleCountTagInfo cycleCountTagInfo, string whLoginID);

        /// <summary>
        /// Updates cycle count tag qty (in the given transaction).
        /// </summary>
        int UpdateCycleCountTagQty(DataBase dataBase, DbTransaction tran, CycleCountTagInfo cycleCountTagInfo, string whLoginID);
    }
}
