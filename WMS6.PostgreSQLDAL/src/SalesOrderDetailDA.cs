/*
 * Reads and writes sales order lines in SALES_ORDER_DETAIL, keyed by ORDER_ID plus an integer
 * LINE_ID. Every statement is built by formatting whLoginID in front of the table name and is run
 * through DAHelper. Overloads that take a DataBase and transaction pass them on; the shorter ones
 * pass null for both, and the DbConnection ones create a new DataBase. Inserts, full updates and
 * the status-and-quantity update stamp their dates with the database's LOCALTIMESTAMP rather than
 * values from the entity. Two read-only sums value an owner's unshipped outbound lines and its
 * stock at SKU cost price.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 销售订单明细 (SALES_ORDER_DETAIL). The DbConnection overloads run on the caller's transaction.
    /// </summary>
    public class SalesOrderDetailDA : ISalesOrderDetailDA
    {
        /// <summary>
        /// Callers append their own WHERE and ORDER BY to this base. The {0} slot takes whLoginID
        /// with no separator added, so the prefix must end with whatever the table name needs.
        /// </summary>
        private const string SQL_SELECT = "SELECT SOD.* FROM {0}SALES_ORDER_DETAIL SOD";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from LOCALTIMESTAMP, so dates set on the entity are
        /// not written; every other column is a named parameter filled from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SALES_ORDER_DETAIL (ACTUAL_SHIP_DATE, ADJUSTED_QTY, ALT_SKU_ID, CREATED_BY, CREATED_DATE, EXTENDED_PRICE, EXTERN_LINE_ID, EXTERN_ORDER_ID, IS_SUBSTITUTE, LINE_ID, OK_TO_SUBSTITUTE, OPEN_QTY, ORDER_ID, ORIGINAL_QTY, OWNER_ID, PACK_ID, PRODUCT_CUBE, PRODUCT_WEIGHT, REMARK, SHIPPED_QTY, SKU_DESCR, SKU_ID, STATUS, STATUS_D, TAX01, TAX02, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_DESCR, UOM_ID, UPDATED_BY, UPDATED_DATE, WH_ID) VALUES (@ACTUAL_SHIP_DATE, @ADJUSTED_QTY, @ALT_SKU_ID, @CREATED_BY, LOCALTIMESTAMP, @EXTENDED_PRICE, @EXTERN_LINE_ID, @EXTERN_ORDER_ID, @IS_SUBSTITUTE, @LINE_ID, @OK_TO_SUBSTITUTE, @OPEN_QTY, @ORDER_ID, @ORIGINAL_QTY, @OWNER_ID, @PACK_ID, @PRODUCT_CUBE, @PRODUCT_WEIGHT, @REMARK, @SHIPPED_QTY, @SKU_DESCR, @SKU_ID, @STATUS, @STATUS_D, @TAX01, @TAX02, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UNIT_PRICE, @UOM_DESCR, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID)";
        /// <summary>
        /// ORDER_ID and LINE_ID appear only in the WHERE clause, and CREATED_BY and CREATED_DATE
        /// are not in the SET list, so an update never moves a line to another key or changes its
        /// creation details.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SALES_ORDER_DETAIL SET ACTUAL_SHIP_DATE = @ACTUAL_SHIP_DATE, ADJUSTED_QTY = @ADJUSTED_QTY, ALT_SKU_ID = @ALT_SKU_ID, EXTENDED_PRICE = @EXTENDED_PRICE, EXTERN_LINE_ID = @EXTERN_LINE_ID, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, IS_SUBSTITUTE = @IS_SUBSTITUTE, OK_TO_SUBSTITUTE = @OK_TO_SUBSTITUTE, OPEN_QTY = @OPEN_QTY, ORIGINAL_QTY = @ORIGINAL_QTY, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PRODUCT_CUBE = @PRODUCT_CUBE, PRODUCT_WEIGHT = @PRODUCT_WEIGHT, REMARK = @REMARK, SHIPPED_QTY = @SHIPPED_QTY, SKU_DESCR = @SKU_DESCR, SKU_ID = @SKU_ID, STATUS = @STATUS, STATUS_D = @STATUS_D, TAX01 = @TAX01, TAX02 = @TAX02, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UNIT_PRICE = @UNIT_PRICE, UOM_DESCR = @UOM_DESCR, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";
        private const string SQL_STATUS_QTY = "UPDATE {0}SALES_ORDER_DETAIL SET STATUS = @STATUS, SHIPPED_QTY = COALESCE(SHIPPED_QTY, 0) + @QTY, ADJUSTED_QTY = COALESCE(ADJUSTED_QTY, 0) + @SUB_QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Returns true when a line with this order and line ID already exists, so a true result
        /// means the key is taken.
        /// </summary>
        public bool CheckSalesOrderDetailIDUnique(DbConnection conn, DbTransaction tran, string orderID, string lineID, string whLoginID)
        {
            // lineID is converted to int to match LINE_ID. A non-numeric string throws
            // FormatException, and null becomes 0.
            return DAHelper.Exists(new DataBase(), tran, string.Format("SELECT 1 FROM {0}SALES_ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID", whLoginID),
                DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", Convert.ToInt32(lineID)));
        }

        public int DeleteSalesOrderDetail(DataBase dataBase, DbTransaction tran, string orderIDs, List<string> lineIDs, string whLoginID)
        {
            // Only one order value is bound as ORDER_ID, so every line removed here belongs to
            // that one order.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("ORDER_ID", orderIDs) };
            // LINE_ID is cast to text because lineIDs holds strings. DAHelper.InList is handed ps,
            // so its parameters end up in the same list as ORDER_ID before ps becomes an array.
            string sql = string.Format("DELETE FROM {0}SALES_ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID AND LINE_ID::TEXT IN {1}", whLoginID, DAHelper.InList(lineIDs, ps, "LINE_ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// Deletes the lines of the orders (the list holds order IDs).
        /// </summary>
        public int DeleteSalesOrderDetail(DbConnection conn, DbTransaction tran, List<string> dataBaseID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // ps starts empty because nothing else is bound; InList uses the ORDER_ID prefix for
            // the parameters it adds.
            string sql = string.Format("DELETE FROM {0}SALES_ORDER_DETAIL WHERE ORDER_ID IN {1}", whLoginID, DAHelper.InList(dataBaseID, ps, "ORDER_ID"));
            return DAHelper.Execute(new DataBase(), tran, sql, ps.ToArray());
        }

        /// <summary>
        /// The cost value of the owner's outbound lines not yet shipped.
        /// </summary>
        public decimal GetAllOrderDetailUnshippingAmount(string ownerID, string whLoginID)
        {
            // Each line contributes ORIGINAL_QTY minus SHIPPED_QTY (null as 0), times the SKU cost
            // price (null as 0). Example: 10 ordered, 4 shipped at cost 2.5 gives 15. The inner
            // JOIN drops lines that have no SKU row, the status filter leaves out shipped,
            // cancelled and closed lines, and the outer COALESCE gives 0 when nothing matches. The
            // query reads ORDER_DETAIL.
            string sql = string.Format("SELECT COALESCE(SUM((OD.ORIGINAL_QTY - COALESCE(OD.SHIPPED_QTY, 0)) * COALESCE(S.COST_PRICE, 0)), 0) FROM {0}ORDER_DETAIL OD JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID"
                + " WHERE OD.OWNER_ID = @OWNER_ID AND OD.STATUS NOT IN ('Shipped', 'Cancelled', 'Closed')", whLoginID);
            // Runs with no DataBase or transaction; Convert.ToDecimal turns the numeric scalar
            // into the result.
            return Convert.ToDecimal(DAHelper.Scalar(null, null, sql, DAHelper.Param("OWNER_ID", ownerID)));
        }

        /// <summary>
        /// The cost value of the owner's stock.
        /// </summary>
        public decimal GetOwnerAllInvDeposit(string ownerID, string whLoginID)
        {
            // Sums QTY times cost price over the owner's INV_LOT rows. A null cost counts as 0,
            // and an owner with no lots gets 0. Example: lots of 4 and 6 units at cost 3 give 30.
            string sql = string.Format("SELECT COALESCE(SUM(IL.QTY * COALESCE(S.COST_PRICE, 0)), 0) FROM {0}INV_LOT IL JOIN {0}SKU S ON S.OWNER_ID = IL.OWNER_ID AND S.SKU_ID = IL.SKU_ID WHERE IL.OWNER_ID = @OWNER_ID", whLoginID);
            return Convert.ToDecimal(DAHelper.Scalar(null, null, sql, DAHelper.Param("OWNER_ID", ownerID)));
        }

        public SalesOrderDetailInfo GetSalesOrderDetailByID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Filters on the full line key; lineID goes through Convert.ToInt32 as in the
            // existence check, with the same failure on non-numeric text.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SOD.ORDER_ID = @ORDER_ID AND SOD.LINE_ID = @LINE_ID";
            return DAHelper.First<SalesOrderDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", Convert.ToInt32(lineID))));
        }

        public SalesOrderDetailInfo GetSalesOrderDetailByID(string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The (DataBase) cast is needed because a bare null would match both the DataBase and
            // the DbConnection overload.
            return GetSalesOrderDetailByID((DataBase)null, null, orderID, lineID, whLoginID, pubParasInfo);
        }

        public List<SalesOrderDetailInfo> GetSalesOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Both list overloads share GetList; this one passes no DataBase or transaction.
            return GetList(null, null, orderID, whLoginID);
        }

        public List<SalesOrderDetailInfo> GetSalesOrderDetailByID(DbConnection conn, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetList(new DataBase(), tran, orderID, whLoginID);
        }

        /// <summary>
        /// Returns every line of one order, sorted by LINE_ID and mapped to entities by
        /// DAHelper.ToList.
        /// </summary>
        private List<SalesOrderDetailInfo> GetList(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SOD.ORDER_ID = @ORDER_ID ORDER BY SOD.LINE_ID";
            return DAHelper.ToList<SalesOrderDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public int InsertSalesOrderDetail(DataBase dataBase, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // DAHelper.Bind gets the formatted SQL together with the entity to produce the
            // parameter values.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, salesOrderDetailInfo));
        }

        public int InsertSalesOrderDetail(DbConnection conn, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID)
        {
            return InsertSalesOrderDetail(new DataBase(), tran, salesOrderDetailInfo, whLoginID);
        }

        public int UpdateSalesOrderDetail(DataBase dataBase, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Changes the row whose ORDER_ID and LINE_ID match the entity's, so both must be set
            // on salesOrderDetailInfo.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, salesOrderDetailInfo));
        }

        public void UpdateSalesOrderDetailStatus(string orderID, string status, string userID, string whLoginID)
        {
            // Sets the same status on every line of the order at once. There is no line filter,
            // and no quantity changes.
            DAHelper.Execute(null, null, string.Format("UPDATE {0}SALES_ORDER_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID),
                DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", orderID));
        }

        public void UpdateSalesOrderDetailStatusAndQty(string orderID, string lineID, string status, decimal qty, string userID, string whLoginID)
        {
            // Passes 0 as the substitute quantity, so ADJUSTED_QTY keeps its value, except that a
            // null becomes 0.
            UpdateSalesOrderDetailStatusAndQty(null, null, orderID, lineID, status, qty, 0m, userID, whLoginID);
        }

        public void UpdateSalesOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string referenceNum, string lineID, string status, decimal qty, string userID, string whLoginID)
        {
            // Same as the overload above, but it runs on the caller's DataBase and transaction.
            UpdateSalesOrderDetailStatusAndQty(dataBase, tran, referenceNum, lineID, status, qty, 0m, userID, whLoginID);
        }

        /// <summary>
        /// Sets the line status and adds the shipped quantity (and the substitute-SKU quantity to ADJUSTED_QTY).
        /// </summary>
        public void UpdateSalesOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string referenceNum, string lineID, string status, decimal shippedqty, decimal isSubSkuQty, string userID, string whLoginID)
        {
            // referenceNum is bound as ORDER_ID, and lineID is converted to int. Because the
            // statement increments, calling it twice with the same quantity adds that quantity
            // twice.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS_QTY, whLoginID), DAHelper.Param("STATUS", status), DAHelper.Param("QTY", shippedqty), DAHelper.Param("SUB_QTY", isSubSkuQty),
                DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", referenceNum), DAHelper.Param("LINE_ID", Convert.ToInt32(lineID)));
        }
    }
}
