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
    /// Data access for adjustment detail.
    /// </summary>
    public interface IAdjustmentDetailDA
    {
        /// <summary>
        /// Deletes adjustment detail.
        /// </summary>
        int DeleteAdjustmentDetail(string adjustmentID, List<string> lineID, string whLoginID);

        /// <summary>
        /// Gets adjustment detail by ID.
        /// </summary>
        AdjustmentDetailInfo GetAdjustmentDetailByID(string id, string whLoginID);

        /// <summary>
        /// Gets adjustment detail by ID (in the given transaction).
        /// </summary>
        AdjustmentDetailInfo GetAdjustmentDetailByID(DataBase dataBase, DbTransaction tran, string adjustmentID, string whLoginID);

        /// <summary>
        /// Gets adjustment detail list by ID.
        /// </summary>
        List<AdjustmentDetailInfo> GetAdjustmentDetailListByID(string id, string whLoginID);

        /// <summary>
        /// Inserts adjustment detail (in the given transaction).
        /// </summary>
        int InsertAdjustmentDetail(DataBase dataBase, DbTransaction tran, AdjustmentDetailInfo adjustmentDetail, string whLoginID);

        /// <summary>
        /// Updates adjustment detail (in the given transaction).
        /// </summary>
        int UpdateAdjustmentDetail(DataBase dataBase, DbTransaction tran, AdjustmentDetailInfo obj, string whLoginID);
    }
}
