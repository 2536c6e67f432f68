/*
 * Reads and writes pick rows of XPICK_DETAIL. One row is identified by PICK_DETAIL_ID, and the
 * rows of an order share ORDER_ID. Each template's {0} slot is filled with whLoginID. Inserts bind
 * all listed columns from the info object, and status changes touch only STATUS and UPDATED_BY.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 交叉订单拣货明细 (XPICK_DETAIL), keyed by PICK_DETAIL_ID.
    /// </summary>
    public class XpickDetailDA : IXpickDetailDA
    {
        private const string SQL_SELECT = "SELECT XPD.* FROM {0}XPICK_DETAIL XPD";
        private const string SQL_INSERT = "INSERT INTO {0}XPICK_DETAIL (ALTSKU, CARTON_GROUP, CARTON_TYPE, CASE_ID, CREATED_BY, DO_CARTONIZE, DO_REPLENISH, DOOR, DROP_ID, EFFECTIVE_DATE, LOAD_ID, LOC, LOT, LPN_ID, MOVED_QTY, OPTIMIZE_COP, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, PICK_DETAIL_ID, PICK_HEADER_ID, PICK_METHOD, QTY, REFID, REPLENISH_ZONE, ROUTE, SKU_ID, STATUS, STOP, TO_LOC, UOM_ID, UOM_QTY, UPDATE_SOURCE, UPDATED_BY, WAVE_ID) VALUES (@ALTSKU, @CARTON_GROUP, @CARTON_TYPE, @CASE_ID, @CREATED_BY, @DO_CARTONIZE, @DO_REPLENISH, @DOOR, @DROP_ID, @EFFECTIVE_DATE, @LOAD_ID, @LOC, @LOT, @LPN_ID, @MOVED_QTY, @OPTIMIZE_COP, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @PICK_DETAIL_ID, @PICK_HEADER_ID, @PICK_METHOD, @QTY, @REFID, @REPLENISH_ZONE, @ROUTE, @SKU_ID, @STATUS, @STOP, @TO_LOC, @UOM_ID, @UOM_QTY, @UPDATE_SOURCE, @UPDATED_BY, @WAVE_ID)";

        public XpickDetailInfo GetXpickDetailByID(DataBase dataBase, DbTransaction tran, string xpickDetailID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE XPD.PICK_DETAIL_ID = @ID";
            // PICK_DETAIL_ID alone selects the row, without ORDER_ID; the caller's DataBase and
            // transaction are used.
            return DAHelper.First<XpickDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ID", xpickDetailID)));
        }

        public List<XpickDetailInfo> GetXpickDetailListByID(string xordersID, string whLoginID)
        {
            // Rows come back grouped by order line and then by pick detail ID; this Query overload
            // takes no DataBase or transaction.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE XPD.ORDER_ID = @ORDER_ID ORDER BY XPD.ORDER_LINE_ID, XPD.PICK_DETAIL_ID";
            return DAHelper.ToList<XpickDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", xordersID)));
        }

        public void InsertXpickDetail(DataBase dataBase, DbTransaction tran, XpickDetailInfo xpickDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // No date column is in the insert list, and the count returned by DAHelper.Execute is
            // dropped.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, xpickDetailInfo));
        }

        public void UpdateXpickDetailStatus(DataBase dataBase, DbTransaction tran, string xpickDetailID, string status, string whLoginID, PubParasInfo pubParasInfo)
        {
            // UPDATED_BY comes from pubParasInfo.UserID, so pubParasInfo must be set; no date
            // column changes.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}XPICK_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY WHERE PICK_DETAIL_ID = @ID", whLoginID),
                DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("ID", xpickDetailID));
        }
    }
}
