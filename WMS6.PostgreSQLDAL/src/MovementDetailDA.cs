/*
 * Keeps movement order lines in MOVEMENT_DETAIL, keyed by MOVEMENT_ID and an integer LINE_ID. Line
 * IDs arrive as strings, so each statement casts one side to compare them. Each line carries its
 * own copy of the lot attributes. New lines default to status 'New'. The billing query groups a
 * movement's lines by owner or vendor and SKU, and converts the quantities to cases and pallets
 * through PACK.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 移库单明细 (MOVEMENT_DETAIL): the lines of a movement order, from a lot, location and LPN to a location and LPN.
    /// </summary>
    public class MovementDetailDA : IMovementDetailDA
    {
        private const string SQL_SELECT = "SELECT MD.* FROM {0}MOVEMENT_DETAIL MD";
        /// <summary>
        /// Column and VALUES lists are in the same order. A null STATUS becomes 'New'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}MOVEMENT_DETAIL (CREATED_BY, EXPIRY_DATE, EXTERNAL_LOT, FROM_LOC, FROM_LPN_ID, FROM_QTY, LINE_ID, LOT, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, MOVEMENT_ID, OWNER_ID, PACK_ID, PRODUCE_DATE, QTY, REASON_CODE, RECEIPT_DATE, REMARK, SKU_ID, STATUS, TO_LOC, TO_LPN_ID, UOM_ID, UPDATED_BY, VENDOR_ID) VALUES (@CREATED_BY, @EXPIRY_DATE, @EXTERNAL_LOT, @FROM_LOC, @FROM_LPN_ID, @FROM_QTY, @LINE_ID, @LOT, @LOT_ATTR01, @LOT_ATTR02, @LOT_ATTR03, @LOT_ATTR04, @LOT_ATTR05, @LOT_ATTR06, @LOT_ATTR07, @LOT_ATTR08, @LOT_ATTR09, @LOT_ATTR10, @MOVEMENT_ID, @OWNER_ID, @PACK_ID, @PRODUCE_DATE, @QTY, @REASON_CODE, @RECEIPT_DATE, @REMARK, @SKU_ID, COALESCE(@STATUS, 'New'), @TO_LOC, @TO_LPN_ID, @UOM_ID, @UPDATED_BY, @VENDOR_ID)";
        /// <summary>
        /// Overwrites every listed column from the entity, nulls included, except STATUS, which a
        /// null leaves unchanged. MOVEMENT_ID, LINE_ID and CREATED_BY stay as they are.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}MOVEMENT_DETAIL SET EXPIRY_DATE = @EXPIRY_DATE, EXTERNAL_LOT = @EXTERNAL_LOT, FROM_LOC = @FROM_LOC, FROM_LPN_ID = @FROM_LPN_ID, FROM_QTY = @FROM_QTY, LOT = @LOT, LOT_ATTR01 = @LOT_ATTR01, LOT_ATTR02 = @LOT_ATTR02, LOT_ATTR03 = @LOT_ATTR03, LOT_ATTR04 = @LOT_ATTR04, LOT_ATTR05 = @LOT_ATTR05, LOT_ATTR06 = @LOT_ATTR06, LOT_ATTR07 = @LOT_ATTR07, LOT_ATTR08 = @LOT_ATTR08, LOT_ATTR09 = @LOT_ATTR09, LOT_ATTR10 = @LOT_ATTR10, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PRODUCE_DATE = @PRODUCE_DATE, QTY = @QTY, REASON_CODE = @REASON_CODE, RECEIPT_DATE = @RECEIPT_DATE, REMARK = @REMARK, SKU_ID = @SKU_ID, STATUS = COALESCE(@STATUS, STATUS), TO_LOC = @TO_LOC, TO_LPN_ID = @TO_LPN_ID, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, VENDOR_ID = @VENDOR_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE MOVEMENT_ID = @MOVEMENT_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Whether the line exists.
        /// </summary>
        public bool CheckMovementDetailIDUnique(DataBase dataBase, DbTransaction tran, string movementID, string lineID, string whLoginID)
        {
            // The string parameter is cast to INTEGER to compare it with LINE_ID, so a non-numeric
            // lineID makes the query fail.
            string sql = string.Format("SELECT 1 FROM {0}MOVEMENT_DETAIL WHERE MOVEMENT_ID = @MOVEMENT_ID AND LINE_ID = CAST(@LINE_ID AS INTEGER)", whLoginID);
            return DAHelper.Exists(dataBase, tran, sql, DAHelper.Param("MOVEMENT_ID", movementID), DAHelper.Param("LINE_ID", lineID));
        }

        /// <summary>
        /// Deletes the lines (line IDs) of the movement.
        /// </summary>
        public int DeleteMovementDetail(DataBase dataBase, DbTransaction tran, string movementID, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("MOVEMENT_ID", movementID) };
            string sql = string.Format("DELETE FROM {0}MOVEMENT_DETAIL WHERE MOVEMENT_ID = @MOVEMENT_ID AND CAST(LINE_ID AS VARCHAR) IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// Deletes all lines of the movements.
        /// </summary>
        public int DeleteMovementDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Deletes every line of each listed movement.
            string sql = string.Format("DELETE FROM {0}MOVEMENT_DETAIL WHERE MOVEMENT_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllMovementDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY MD.MOVEMENT_ID, MD.LINE_ID");
        }

        /// <summary>
        /// The movement's quantities for billing, by owner or by vendor (billingObject Owner or Vendor) and SKU,
        /// with the cases and pallets that they fill by the line's pack.
        /// </summary>
        public List<BillingOrderDetailInfo> GetMovementBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID)
        {
            // Any value other than "Vendor" bills by owner.
            string obj = billingObject == "Vendor" ? "MD.VENDOR_ID" : "MD.OWNER_ID";
            // NULLIF turns a zero CASE_CNT or PALLET into NULL, so that division gives NULL
            // instead of an error. COALESCE turns an all-NULL sum into 0. For example, QTY 48 with
            // CASE_CNT 12 gives 4 cases, and with PALLET 0 gives 0 pallets. The LEFT JOIN keeps
            // lines whose pack is missing, and lines with no billing object are left out.
            string sql = string.Format("SELECT MD.MOVEMENT_ID AS DOC_ID, " + obj + " AS BILLING_OBJECT_ID, 'Movement' AS BILLING_TYPE, MD.OWNER_ID, MD.SKU_ID, SUM(MD.QTY) AS QTY, "
                + "COALESCE(SUM(MD.QTY / NULLIF(P.CASE_CNT, 0)), 0) AS \"CASE\", COALESCE(SUM(MD.QTY / NULLIF(P.PALLET, 0)), 0) AS PALLET FROM {0}MOVEMENT_DETAIL MD LEFT JOIN {0}PACK P ON P.PACK_ID = MD.PACK_ID "
                + "WHERE MD.MOVEMENT_ID = @MOVEMENT_ID AND " + obj + " IS NOT NULL GROUP BY MD.MOVEMENT_ID, " + obj + ", MD.OWNER_ID, MD.SKU_ID ORDER BY MD.OWNER_ID, MD.SKU_ID", whLoginID);
            // Runs without a transaction.
            return DAHelper.ToList<BillingOrderDetailInfo>(DAHelper.Query(sql, DAHelper.Param("MOVEMENT_ID", docID)));
        }

        public MovementDetailInfo GetMovementDetailByID(string movementID, string listID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE MD.MOVEMENT_ID = @MOVEMENT_ID AND MD.LINE_ID = CAST(@LINE_ID AS INTEGER)";
            // listID is the line number, cast to INTEGER as in the existence check.
            return DAHelper.First<MovementDetailInfo>(DAHelper.Query(sql, DAHelper.Param("MOVEMENT_ID", movementID), DAHelper.Param("LINE_ID", listID)));
        }

        public List<MovementDetailInfo> GetMovementDetailByID(string movementID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE MD.MOVEMENT_ID = @MOVEMENT_ID ORDER BY MD.LINE_ID";
            return DAHelper.ToList<MovementDetailInfo>(DAHelper.Query(sql, DAHelper.Param("MOVEMENT_ID", movementID)));
        }

        public int InsertMovementDetail(DataBase dataBase, DbTransaction tran, MovementDetailInfo movementDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, movementDetailInfo));
        }

        public int UpdateMovementDetail(MovementDetailInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Runs outside any transaction.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, obj));
        }

        public int UpdateMovementDetailStatus(DataBase dataBase, DbTransaction tran, string movementID, string status, string whLoginID)
        {
            // Sets the status of every line of the movement and leaves UPDATED_BY as it was.
            // Returns the number of lines changed.
            string sql = string.Format("UPDATE {0}MOVEMENT_DETAIL SET STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE MOVEMENT_ID = @MOVEMENT_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("MOVEMENT_ID", movementID));
        }
    }
}
