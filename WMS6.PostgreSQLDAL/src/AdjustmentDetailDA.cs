/*
 * Reads and writes adjustment lines, each identified by ADJUSTMENT_ID together with an integer
 * LINE_ID. An inserted line with no number gets one based on the highest line number already
 * stored for that adjustment. The single-line lookup returns the lowest-numbered line.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 库存调整单明细 (ADJUSTMENT_DETAIL): a line adjusts the quantity of a lot at a location on an LPN.
    /// </summary>
    public class AdjustmentDetailDA : IAdjustmentDetailDA
    {
        private const string SQL_SELECT = "SELECT B.* FROM {0}ADJUSTMENT_DETAIL B";
        /// <summary>
        /// Neither date column is written on insert; only the update below sets UPDATED_DATE.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ADJUSTMENT_DETAIL (ADJUSTMENT_DATE, ADJUSTMENT_ID, CASE_CNT, CREATED_BY, CUBE, DESCR, GROSS_WGT, INNER_PACK, LINE_ID, LOC, LOT, LPN_ID, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, OWNER_ID, PACK_ID, PALLET, QTY, REASON_CODE, RECEIPT_ID, RECEIPT_LINE_ID, REFERENCE_ID, REMARK, SKU_ID, TRANS_ID, UOM_ID, UPDATED_BY) VALUES (@ADJUSTMENT_DATE, @ADJUSTMENT_ID, @CASE_CNT, @CREATED_BY, @CUBE, @DESCR, @GROSS_WGT, @INNER_PACK, @LINE_ID, @LOC, @LOT, @LPN_ID, @NET_WGT, @OTHER_UNIT1, @OTHER_UNIT2, @OWNER_ID, @PACK_ID, @PALLET, @QTY, @REASON_CODE, @RECEIPT_ID, @RECEIPT_LINE_ID, @REFERENCE_ID, @REMARK, @SKU_ID, @TRANS_ID, @UOM_ID, @UPDATED_BY)";
        /// <summary>
        /// Keyed by ADJUSTMENT_ID and LINE_ID, and neither of them is changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ADJUSTMENT_DETAIL SET ADJUSTMENT_DATE = @ADJUSTMENT_DATE, CASE_CNT = @CASE_CNT, CUBE = @CUBE, DESCR = @DESCR, GROSS_WGT = @GROSS_WGT, INNER_PACK = @INNER_PACK, LOC = @LOC, LOT = @LOT, LPN_ID = @LPN_ID, NET_WGT = @NET_WGT, OTHER_UNIT1 = @OTHER_UNIT1, OTHER_UNIT2 = @OTHER_UNIT2, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PALLET = @PALLET, QTY = @QTY, REASON_CODE = @REASON_CODE, RECEIPT_ID = @RECEIPT_ID, RECEIPT_LINE_ID = @RECEIPT_LINE_ID, REFERENCE_ID = @REFERENCE_ID, REMARK = @REMARK, SKU_ID = @SKU_ID, TRANS_ID = @TRANS_ID, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ADJUSTMENT_ID = @ADJUSTMENT_ID AND LINE_ID = @LINE_ID";

        public int DeleteAdjustmentDetail(string adjustmentID, List<string> lineID, string whLoginID)
        {
            // ADJUSTMENT_ID goes into ps first, so InList appends the line parameters after it.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("ADJUSTMENT_ID", adjustmentID) };
            string sql = string.Format("DELETE FROM {0}ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID = @ADJUSTMENT_ID AND CAST(LINE_ID AS VARCHAR) IN ", whLoginID) + DAHelper.InList(lineID, ps, "LINE");
            return DAHelper.Execute(null, null, sql, ps.ToArray());
        }

        /// <summary>
        /// The first line of the adjustment (the callers pass one ID).
        /// </summary>
        public AdjustmentDetailInfo GetAdjustmentDetailByID(string id, string whLoginID)
        {
            return GetAdjustmentDetailByID(null, null, id, whLoginID);
        }

        public AdjustmentDetailInfo GetAdjustmentDetailByID(DataBase dataBase, DbTransaction tran, string adjustmentID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE B.ADJUSTMENT_ID = @ADJUSTMENT_ID ORDER BY B.LINE_ID LIMIT 1";
            return DAHelper.First<AdjustmentDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ADJUSTMENT_ID", adjustmentID)));
        }

        public List<AdjustmentDetailInfo> GetAdjustmentDetailListByID(string id, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE B.ADJUSTMENT_ID = @ADJUSTMENT_ID ORDER BY B.LINE_ID";
            // Runs without a transaction and returns the lines in line-number order.
            return DAHelper.ToList<AdjustmentDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ADJUSTMENT_ID", id)));
        }

        /// <summary>
        /// Inserts the line; a line without a number gets the next one of the adjustment (10, 20 ...).
        /// </summary>
        public int InsertAdjustmentDetail(DataBase dataBase, DbTransaction tran, AdjustmentDetailInfo adjustmentDetail, string whLoginID)
        {
            // A zero or negative LineID counts as having no line number.
            if (adjustmentDetail.LineID <= 0)
            {
                object max = DAHelper.Scalar(dataBase, tran, string.Format("SELECT COALESCE(MAX(LINE_ID), 0) + 10 FROM {0}ADJUSTMENT_DETAIL WHERE ADJUSTMENT_ID = @ADJUSTMENT_ID", whLoginID), DAHelper.Param("ADJUSTMENT_ID", adjustmentDetail.AdjustmentID));
                // The number is written back to the caller's object, and this must happen before
                // Bind reads it for @LINE_ID.
                adjustmentDetail.LineID = System.Convert.ToInt32(max);
            }
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, adjustmentDetail));
        }

        public int UpdateAdjustmentDetail(DataBase dataBase, DbTransaction tran, AdjustmentDetailInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }
    }
}
