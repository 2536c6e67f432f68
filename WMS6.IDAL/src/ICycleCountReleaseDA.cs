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
    /// Data access for cycle count release.
    /// </summary>
    public interface ICycleCountReleaseDA
    {
        /// <summary>
        /// Deletes cycle count release (in the given transaction).
        /// </summary>
        int DeleteCycleCountRelease(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all cycle count release records.
        /// </summary>
        DataSet GetAllCycleCountRelease(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cycle count release by ID.
        /// </summary>
        CycleCountReleaseInfo GetCycleCountReleaseByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets cycle count release by ID (in the given transaction).
        /// </summary>
        CycleCountReleaseInfo GetCycleCountReleaseByID(DataBase dataBase, DbTransaction tran, string releaseID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the cycle count release records matching the query conditions.
        /// </summary>
        DataSet GetCycleCountReleaseByQueryList(List<string> condition, CycleCountReleaseQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts cycle count release (in the given transaction).
        /// </summary>
        int InsertCycleCountRelease(DataBase dataBase, DbTransaction tran, CycleCountReleaseInfo cycleCountReleaseInfo, string whLoginID);

        /// <summary>
        /// Updates cycle count release (in the given transaction).
        /// </summary>
        int UpdateCycleCountRelease(DataBase dataBase, DbTransaction tran, CycleCountReleaseInfo obj, string whLoginID);

        /// <summary>
        /// Updates cycle count release status (in the given transaction).
        /// </summary>
        int UpdateCycleCountReleaseStatus(DataBase dataBase, DbTransaction tran, string releaseID, string status, string whLoginID);
    }
}
