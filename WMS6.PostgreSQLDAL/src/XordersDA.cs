/*
 * Reads and writes cross-order headers in XORDERS and reaches their line and pick tables when
 * deleting. Every template has a {0} slot filled with whLoginID. Selects go through a subquery
 * that exposes ORDER_ID again as PO_ID, so caller filters can use either name. Inserts default
 * STATUS to 'New', updates keep the stored status when none is bound, and UpdateXordersStatus sets
 * it explicitly with the caller's user ID. A separate query lists receipts whose PO_ID has a cross
 * order.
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
    /// 交叉订单 (XORDERS): an order made from a purchase order, whose ID is the purchase order's
    /// (queries see it as PO_ID too).
    /// </summary>
    public class XordersDA : IXordersDA
    {
        /// <summary>
        /// The derived table is needed because a column alias cannot be used in the WHERE of its
        /// own SELECT; wrapping it lets filters refer to XO.PO_ID through the outer alias XO.
        /// </summary>
        private const string SQL_SELECT = "SELECT * FROM (SELECT XO.*, XO.ORDER_ID AS PO_ID FROM {0}XORDERS XO) XO";
        private const string SQL_INSERT = "INSERT INTO {0}XORDERS (ORDER_ID, OWNER_ID, STATUS, UPDATED_BY, UPDATED_DATE) VALUES (@ORDER_ID, @OWNER_ID, COALESCE(@STATUS, 'New'), @UPDATED_BY, LOCALTIMESTAMP)";
        private const string SQL_UPDATE = "UPDATE {0}XORDERS SET OWNER_ID = @OWNER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, STATUS = COALESCE(@STATUS, STATUS) WHERE ORDER_ID = @ORDER_ID";

        public bool CheckXordersIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}XORDERS WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("ORDER_ID", orderID));
        }

        /// <summary>
        /// Deletes the orders with their lines and picks.
        /// </summary>
        public int DeleteXorders(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList builds the IN-list text and adds its parameters to ps, using ID as
            // the name prefix, so all three statements share the same bound values.
            string ids = DAHelper.InList(orderID, ps, "ID");
            // Pick details go first, then lines, then headers, so the rows carrying an ORDER_ID
            // are removed before the order itself; all three statements run as one command on the
            // caller's transaction.
            string sql = string.Format("DELETE FROM {0}XPICK_DETAIL WHERE ORDER_ID IN {1}; DELETE FROM {0}XORDER_DETAIL WHERE ORDER_ID IN {1}; DELETE FROM {0}XORDERS WHERE ORDER_ID IN {1}", whLoginID, ids);
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public XordersInfo GetXordersByID(string xordersID, string whLoginID)
        {
            // A cross order's ID is its purchase order ID, so this is the same lookup with null
            // DataBase and transaction.
            return GetXordersBypoID(null, null, xordersID, whLoginID);
        }

        public DataSet GetXordersByQueryList(List<string> xordersQueryList, XordersQueryEntity xordersQuery, string whLoginID)
        {
            // Filters may use XO.ORDER_ID or XO.PO_ID; pages are sorted by ORDER_ID descending.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(xordersQueryList), xordersQuery, "XO.ORDER_ID DESC"));
        }

        public XordersInfo GetXordersBypoID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID)
        {
            return DAHelper.First<XordersInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE XO.ORDER_ID = @ORDER_ID", DAHelper.Param("ORDER_ID", poID)));
        }

        /// <summary>
        /// The receipts (R) of the purchase orders that have a cross order.
        /// </summary>
        public DataSet GetXordersReceiptPurchaseOrderByQueryList(List<string> xordersQueryList, XordersQueryEntity xordersQueryEntity, string whLoginID)
        {
            // Copies the caller's list before adding the PO condition, so xordersQueryList is not
            // changed; a null list throws from the List constructor.
            List<string> where = new List<string>(xordersQueryList) { string.Format(" R.PO_ID IN (SELECT ORDER_ID FROM {0}XORDERS)", whLoginID) };
            // Filters here refer to the receipt alias R, not XO; pages are sorted by R.RECEIPT_ID
            // descending.
            return DAHelper.Query(DAHelper.Page(string.Format("SELECT R.* FROM {0}RECEIPT R", whLoginID) + DAHelper.Where(where), xordersQueryEntity, "R.RECEIPT_ID DESC"));
        }

        public int InsertXorders(DataBase dataBase, DbTransaction tran, XordersInfo xordersInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, xordersInfo));
        }

        public int UpdateXorders(DataBase dataBase, DbTransaction tran, XordersInfo xordersInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, xordersInfo));
        }

        public void UpdateXordersStatus(DataBase dataBase, DbTransaction tran, string orderStatus, string xorderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // pubParasInfo supplies UPDATED_BY, so it must not be null; the affected-row count is
            // discarded.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}XORDERS SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID),
                DAHelper.Param("STATUS", orderStatus), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("ORDER_ID", xorderID));
        }
    }
}
