/*
 * Reads and writes accessorial charge rows, and reads the receipts, orders and movements they are
 * charged against. Every query is built by formatting whLoginID in front of each table name.
 * Charges are inserted, updated, deleted and listed through the shared SQL constants. Marking a
 * charge checked sets IS_CHECKED to 'Y', which drops it from the per-order list of unchecked
 * charges. For each document kind, a paged list, a header and its lines come from three private
 * helpers (OrderList, Order and Details) that differ only in the SQL they are given. Methods
 * taking dataBase and tran run inside the caller's transaction; the others are called without one.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 附加费用 (ACCESSORIAL_CHARGES): charges entered by hand on a receipt (InBound), an order (OutBound) or a
    /// movement; COST_TYPE names the accessorial (ACCESSORIAL_ID) charged. The order lists and headers read R, the
    /// document table, and its detail lines.
    /// </summary>
    public class AccessorialChargesDA : IAccessorialChargesDA
    {
        /// <summary>
        /// Alias AC is what the WHERE and ORDER BY text that the methods below append refers to.
        /// </summary>
        private const string SQL_SELECT = "SELECT AC.* FROM {0}ACCESSORIAL_CHARGES AC";
        /// <summary>
        /// The header queries rename each document's key to ORDER_ID and label it with an
        /// ACCESSORIAL_TYPE literal, so receipts, orders and movements all fill
        /// AccessorialChargesOrderInfo. The receipt's RECEIPT_TYPE is renamed TYPE to match
        /// ORDERS.TYPE.
        /// </summary>
        private const string SQL_INBOUND = "SELECT R.WH_ID, R.RECEIPT_ID AS ORDER_ID, R.OWNER_ID, 'InBound' AS ACCESSORIAL_TYPE, R.RECEIPT_TYPE AS TYPE, R.STATUS FROM {0}RECEIPT R";
        private const string SQL_OUTBOUND = "SELECT R.WH_ID, R.ORDER_ID, R.OWNER_ID, 'OutBound' AS ACCESSORIAL_TYPE, R.TYPE, R.STATUS FROM {0}ORDERS R";
        /// <summary>
        /// The movement header selects no WH_ID, TYPE or STATUS, so those fields are not filled for
        /// movements.
        /// </summary>
        private const string SQL_MOVEMENT = "SELECT R.MOVEMENT_ID AS ORDER_ID, R.OWNER_ID, 'Movement' AS ACCESSORIAL_TYPE FROM {0}MOVEMENT R";
        /// <summary>
        /// The detail queries also map to one entity: a receipt line's QTY is RECEIVED_QTY and its
        /// LOT is TO_LOT, an order line's QTY is SHIPPED_QTY, and each query sorts by its own
        /// line-number column.
        /// </summary>
        private const string SQL_INBOUND_DETAIL = "SELECT D.WH_ID, D.RECEIPT_ID AS ORDER_ID, D.OWNER_ID, D.SKU_ID, D.SKU_DESCR, D.ALT_SKU_ID, D.TO_LOT AS LOT, D.STATUS, D.UOM_ID, D.PACK_ID, D.RECEIVED_QTY AS QTY FROM {0}RECEIPT_DETAIL D WHERE D.RECEIPT_ID = @ORDER_ID ORDER BY D.RECEIPT_LINE_ID";
        private const string SQL_OUTBOUND_DETAIL = "SELECT D.WH_ID, D.ORDER_ID, D.OWNER_ID, D.SKU_ID, D.SKU_DESCR, D.ALT_SKU_ID, D.LOT, D.STATUS, D.UOM_ID, D.PACK_ID, D.SHIPPED_QTY AS QTY FROM {0}ORDER_DETAIL D WHERE D.ORDER_ID = @ORDER_ID ORDER BY D.LINE_ID";
        /// <summary>
        /// Movement lines select no WH_ID, SKU_DESCR or ALT_SKU_ID.
        /// </summary>
        private const string SQL_MOVEMENT_DETAIL = "SELECT D.MOVEMENT_ID AS ORDER_ID, D.OWNER_ID, D.SKU_ID, D.LOT, D.STATUS, D.UOM_ID, D.PACK_ID, D.QTY FROM {0}MOVEMENT_DETAIL D WHERE D.MOVEMENT_ID = @ORDER_ID ORDER BY D.LINE_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from LOCALTIMESTAMP in the database, not from the
        /// entity. IS_CHECKED is not written, so a new charge counts as unchecked through the
        /// COALESCE in GetAccessorialChargesByOrderID.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ACCESSORIAL_CHARGES (ACCESSORIAL_CHARGES_ID, ACCESSORIAL_TYPE, BILLING_AMOUNT, BILLING_OBJECT, BILLING_OBJECT_ID, BILLING_QTY, CHARGE_TYPE, CHARGE_UNIT, COST_TYPE, CREATED_BY, CREATED_DATE, DUE_FROM_TO, ORDER_ID, ORDER_LINE_ID, OWNER_ID, QTY, RATE_ID, REMARK, SKU_ID, TOTAL_NET_VOLUME, TOTAL_NET_WEIGHT, UPDATED_BY, UPDATED_DATE, WH_ID) VALUES (@ACCESSORIAL_CHARGES_ID, @ACCESSORIAL_TYPE, @BILLING_AMOUNT, @BILLING_OBJECT, @BILLING_OBJECT_ID, @BILLING_QTY, @CHARGE_TYPE, @CHARGE_UNIT, @COST_TYPE, @CREATED_BY, LOCALTIMESTAMP, @DUE_FROM_TO, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @QTY, @RATE_ID, @REMARK, @SKU_ID, @TOTAL_NET_VOLUME, @TOTAL_NET_WEIGHT, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID)";
        /// <summary>
        /// Keyed by ACCESSORIAL_CHARGES_ID; CREATED_BY, CREATED_DATE and IS_CHECKED are left as
        /// they are.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ACCESSORIAL_CHARGES SET ACCESSORIAL_TYPE = @ACCESSORIAL_TYPE, BILLING_AMOUNT = @BILLING_AMOUNT, BILLING_OBJECT = @BILLING_OBJECT, BILLING_OBJECT_ID = @BILLING_OBJECT_ID, BILLING_QTY = @BILLING_QTY, CHARGE_TYPE = @CHARGE_TYPE, CHARGE_UNIT = @CHARGE_UNIT, COST_TYPE = @COST_TYPE, DUE_FROM_TO = @DUE_FROM_TO, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, QTY = @QTY, RATE_ID = @RATE_ID, REMARK = @REMARK, SKU_ID = @SKU_ID, TOTAL_NET_VOLUME = @TOTAL_NET_VOLUME, TOTAL_NET_WEIGHT = @TOTAL_NET_WEIGHT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID WHERE ACCESSORIAL_CHARGES_ID = @ACCESSORIAL_CHARGES_ID";

        public int DeleteAccessorialCharges(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList returns the IN-list text and puts its parameters into ps, which is why ps is
            // turned into an array only after that call.
            string sql = string.Format("DELETE FROM {0}ACCESSORIAL_CHARGES WHERE ACCESSORIAL_CHARGES_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public List<AccessorialChargesInfo> GetAccessorialChargesByID(string orderID, string accessorialType, string whLoginID)
        {
            // Filtering on ACCESSORIAL_TYPE as well as ORDER_ID keeps apart the charges of a
            // receipt, an order and a movement that share an ID, since the type is what tells the
            // three kinds apart.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AC.ORDER_ID = @ORDER_ID AND AC.ACCESSORIAL_TYPE = @ACCESSORIAL_TYPE ORDER BY AC.ACCESSORIAL_CHARGES_ID";
            return DAHelper.ToList<AccessorialChargesInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("ACCESSORIAL_TYPE", accessorialType)));
        }

        public AccessorialChargesInfo GetAccessorialChargesByID(DataBase dataBase, DbTransaction tran, string accessorialChargesID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AC.ACCESSORIAL_CHARGES_ID = @ACCESSORIAL_CHARGES_ID";
            return DAHelper.First<AccessorialChargesInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ACCESSORIAL_CHARGES_ID", accessorialChargesID)));
        }

        /// <summary>
        /// The order's charges that no statement holds yet.
        /// </summary>
        public List<AccessorialChargesInfo> GetAccessorialChargesByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            // COALESCE makes a null IS_CHECKED count as 'N'. Once
            // UpdateAccessorialChargesIsChecked sets 'Y', the charge no longer appears in this
            // list.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AC.ORDER_ID = @ORDER_ID AND COALESCE(AC.IS_CHECKED, 'N') = 'N' ORDER BY AC.ACCESSORIAL_CHARGES_ID";
            return DAHelper.ToList<AccessorialChargesInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        /// <summary>
        /// The first charge that the caller's WHERE clause selects; it may name the accessorial as ACCESSORIAL_ID.
        /// </summary>
        public AccessorialChargesInfo GetAccessorialChargesByWhere(string _where, string whLoginID, PubParasInfo pubParasInfo)
        {
            // _where is appended as given, so it must bring its own WHERE keyword. The derived
            // table exposes COST_TYPE again as ACCESSORIAL_ID so that text can filter by that
            // name, and LIMIT 1 keeps a single row.
            string sql = string.Format("SELECT * FROM (SELECT AC.*, AC.COST_TYPE AS ACCESSORIAL_ID FROM {0}ACCESSORIAL_CHARGES AC) AC ", whLoginID) + _where + " LIMIT 1";
            return DAHelper.First<AccessorialChargesInfo>(DAHelper.Query(sql));
        }

        public DataSet GetAccessorialChargesInBoundByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The lists select R.* from the document table rather than the renamed header columns,
            // so the where-fragments and the callers use the table's own column names under alias
            // R.
            return OrderList("SELECT R.* FROM {0}RECEIPT R", whereClause, accessorialChargesQueryEntity, "R.RECEIPT_ID", whLoginID);
        }

        public AccessorialChargesOrderInfo GetAccessorialChargesInBoundOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The WHERE text is appended before Order formats the string; this works because the
            // added text contains no format braces.
            return Order(SQL_INBOUND + " WHERE R.RECEIPT_ID = @ORDER_ID", orderID, whLoginID);
        }

        public List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesInBoundOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Details(SQL_INBOUND_DETAIL, orderID, whLoginID);
        }

        public AccessorialChargesOrderInfo GetAccessorialChargesMovementByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Order(SQL_MOVEMENT + " WHERE R.MOVEMENT_ID = @ORDER_ID", orderID, whLoginID);
        }

        public DataSet GetAccessorialChargesMovementByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return OrderList("SELECT R.* FROM {0}MOVEMENT R", whereClause, accessorialChargesQueryEntity, "R.MOVEMENT_ID", whLoginID);
        }

        public List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesMovementDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Details(SQL_MOVEMENT_DETAIL, orderID, whLoginID);
        }

        public DataSet GetAccessorialChargesOutBoundByQueryList(List<string> whereClause, AccessorialChargesQueryEntity accessorialChargesQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return OrderList("SELECT R.* FROM {0}ORDERS R", whereClause, accessorialChargesQueryEntity, "R.ORDER_ID", whLoginID);
        }

        public AccessorialChargesOrderInfo GetAccessorialChargesOutBoundOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Order(SQL_OUTBOUND + " WHERE R.ORDER_ID = @ORDER_ID", orderID, whLoginID);
        }

        public List<AccessorialChargesOrderDetailInfo> GetAccessorialChargesOutBoundOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Details(SQL_OUTBOUND_DETAIL, orderID, whLoginID);
        }

        public DataSet GetAllAccessorialCharges(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AC.ACCESSORIAL_CHARGES_ID");
        }

        public int InsertAccessorialCharges(DataBase dataBase, DbTransaction tran, AccessorialChargesInfo accessorialChargesInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, accessorialChargesInfo));
        }

        public int UpdateAccessorialCharges(DataBase dataBase, DbTransaction tran, AccessorialChargesInfo accessorialChargesInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, accessorialChargesInfo));
        }

        public int UpdateAccessorialChargesIsChecked(DataBase dataBase, DbTransaction tran, string accessorialChargesID, string whLoginID)
        {
            // Only IS_CHECKED and UPDATED_DATE change; UPDATED_BY is left as it was.
            string sql = string.Format("UPDATE {0}ACCESSORIAL_CHARGES SET IS_CHECKED = 'Y', UPDATED_DATE = LOCALTIMESTAMP WHERE ACCESSORIAL_CHARGES_ID = @ACCESSORIAL_CHARGES_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("ACCESSORIAL_CHARGES_ID", accessorialChargesID));
        }

        /// <summary>
        /// Fills in the table prefix and appends the WHERE part that DAHelper.Where builds from the
        /// fragments. Page then applies the query entity's paging, with sort as the order.
        /// </summary>
        private static DataSet OrderList(string sqlFormat, List<string> whereClause, AccessorialChargesQueryEntity query, string sort, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(sqlFormat, whLoginID) + DAHelper.Where(whereClause), query, sort));
        }

        /// <summary>
        /// Order and Details pass no dataBase or tran, so their reads run outside any transaction
        /// of the caller.
        /// </summary>
        private static AccessorialChargesOrderInfo Order(string sqlFormat, string orderID, string whLoginID)
        {
            return DAHelper.First<AccessorialChargesOrderInfo>(DAHelper.Query(string.Format(sqlFormat, whLoginID), DAHelper.Param("ORDER_ID", orderID)));
        }

        private static List<AccessorialChargesOrderDetailInfo> Details(string sqlFormat, string orderID, string whLoginID)
        {
            return DAHelper.ToList<AccessorialChargesOrderDetailInfo>(DAHelper.Query(string.Format(sqlFormat, whLoginID), DAHelper.Param("ORDER_ID", orderID)));
        }
    }
}
