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
    /// Data access for adjustment.
    /// </summary>
    public interface IAdjustmentDA
    {
        /// <summary>
        /// Deletes adjustment.
        /// </summary>
        int DeleteAdjustment(List<string> ids, string whLoginID);

        /// <summary>
        /// Gets adjustment by ID.
        /// </summary>
        AdjustmentInfo GetAdjustmentByID(string id, string whLoginID);

        /// <summary>
        /// Gets adjustment by ID (in the given transaction).
        /// </summary>
        AdjustmentInfo GetAdjustmentByID(DataBase dataBase, DbTransaction tran, string adjustmentID, string whLoginID);

        /// <summary>
        /// Gets the adjustment records matching the query conditions.
        /// </summary>
        DataSet GetAdjustmentByQueryList(List<string> queryIDList, AdjustmentQueryEntity adjustmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets all adjustment records.
        /// </summary>
        DataSet GetAllAdjustment(string whLoginID);

        /// <summary>
        /// Inserts adjustment (in the given transaction).
        /// </summary>
        int InsertAdjustment(DataBase dataBase, DbTransaction tran, AdjustmentInfo adjustmentInfo, string whLoginID);

        /// <summary>
        /// Updates adjustment (in the given transaction).
        /// </summary>
        int UpdateAdjustment(DataBase dataBase, DbTransaction tran, AdjustmentInfo obj, string whLoginID);
    }
}
