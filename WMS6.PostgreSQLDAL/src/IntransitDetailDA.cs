/*
 * Reads and writes INTRANSIT_DETAIL lines. A line is keyed by transfer ID plus a numeric LINE_ID,
 * or is reached through its order by INTRANSIT.ORDER_ID and ORDER_LINE_ID. Inserts, updates and
 * deletes that take a list of schemas repeat the statement in each schema and sum the affected
 * rows. Reads, the existence check, the quantity update and one of the order-based deletes work in
 * a single schema. Line IDs arrive as strings and are parsed to int before binding, so a value
 * that is not a number throws before its statement runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 在途单明细 (INTRANSIT_DETAIL); a line points at its sales order line by INTRANSIT.ORDER_ID and ORDER_LINE_ID.
    /// </summary>
    public class IntransitDetailDA : IIntransitDetailDA
    {
        /// <summary>
        /// Each name doubles as its parameter name. CREATED_BY comes first, which is what lets the
        /// update text strip it by removing "CREATED_BY, ".
        /// </summary>
        private const string COLS = "CREATED_BY, INTRANSIT_ID, LINE_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, QTY, RECEIPT_LINE_ID, RECEIVED_QTY, SHIPPED_QTY, SKU_ID, STATUS, UOM_ID, UPDATED_BY";
        private const string SQL_SELECT = "SELECT ITD.* FROM {0}INTRANSIT_DETAIL ITD";
        private const string SQL_KEY = " WHERE ITD.INTRANSIT_ID = @INTRANSIT_ID AND ITD.LINE_ID = @LINE_ID";
        /// <summary>
        /// This text still holds {0}, so it must be joined before string.Format; that way the
        /// subquery reads INTRANSIT in the same schema. It matches the lines of every transfer of
        /// the order.
        /// </summary>
        private const string SQL_BY_ORDER = " WHERE ITD.INTRANSIT_ID IN (SELECT INTRANSIT_ID FROM {0}INTRANSIT WHERE ORDER_ID = @ORDER_ID)";
        private static readonly string SQL_INSERT = "INSERT INTO {0}INTRANSIT_DETAIL (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        /// <summary>
        /// Uses the same rewrite as the header: CREATED_BY is dropped and each other column is set
        /// from its parameter. The row is found by transfer and line.
        /// </summary>
        private static readonly string SQL_UPDATE = "UPDATE {0}INTRANSIT_DETAIL SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP WHERE INTRANSIT_ID = @INTRANSIT_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Runs the formatted statement once per listed schema and returns the sum of affected
        /// rows, which is 0 for an empty list.
        /// </summary>
        private static int ExecuteAll(DataBase dataBase, DbTransaction tran, string sql, object entity, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, entity));
            }
            return count;
        }

        private static DbParameter[] Key(string intransitID, string lineID)
        {
            // LINE_ID is bound as an int. "3" binds 3, while "A" throws FormatException and null
            // throws ArgumentNullException.
            return new DbParameter[] { DAHelper.Param("INTRANSIT_ID", intransitID), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }

        public bool CheckIntransitDetailIDUnique(DataBase dataBase, DbTransaction tran, string intransitID, string lineID, string whLoginID)
        {
            // True when the line already exists in the schema.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(intransitID, lineID));
        }

        public bool CheckIntransitDetailIDUnique(string intransitID, string lineID, string whLoginID)
        {
            return CheckIntransitDetailIDUnique(null, null, intransitID, lineID, whLoginID);
        }

        public int DeleteIntransitDetail(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list is made for each schema, so the array holds only this statement's
                // InList parameters.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INTRANSIT_DETAIL WHERE INTRANSIT_ID IN {1}", whLoginID, DAHelper.InList(intransitIDs, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public int DeleteIntransitDetail(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Pairs intransitIDs[i] with lineIDs[i]. ["T1","T1"] with ["1","2"] over two
                // schemas runs four deletes. A shorter lineIDs throws ArgumentOutOfRangeException,
                // and extra line IDs are ignored.
                for (int i = 0; i < intransitIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INTRANSIT_DETAIL WHERE INTRANSIT_ID = @INTRANSIT_ID AND LINE_ID = @LINE_ID", whLoginID), Key(intransitIDs[i], lineIDs[i]));
                }
            }
            return count;
        }

        public void DeleteIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // {0} fills both the detail table and the subquery's INTRANSIT, so both come from one
            // schema. Every line of every transfer of the listed orders is deleted.
            string sql = string.Format("DELETE FROM {0}INTRANSIT_DETAIL WHERE INTRANSIT_ID IN (SELECT INTRANSIT_ID FROM {0}INTRANSIT WHERE ORDER_ID IN {1})", whLoginID, DAHelper.InList(orderID, ps, "ID"));
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public void DeleteIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            foreach (string whLoginID in dataBaseID)
            {
                // orderIDs[i] pairs with lineIDs[i], and the latter is matched as ORDER_LINE_ID,
                // not LINE_ID.
                for (int i = 0; i < orderIDs.Count; i++)
                {
                    string sql = string.Format("DELETE FROM {0}INTRANSIT_DETAIL ITD" + SQL_BY_ORDER + " AND ITD.ORDER_LINE_ID = @ORDER_LINE_ID", whLoginID);
                    DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderIDs[i]), DAHelper.Param("ORDER_LINE_ID", int.Parse(lineIDs[i])));
                }
            }
        }

        public DataSet GetAllIntransitDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ITD.INTRANSIT_ID, ITD.LINE_ID");
        }

        public IntransitDetailInfo GetIntransitDetailByID(string intransitID, string lineID, string whLoginID)
        {
            return GetIntransitDetailByID(null, null, intransitID, lineID, whLoginID);
        }

        public IntransitDetailInfo GetIntransitDetailByID(DataBase dataBase, DbTransaction tran, string intransitIDs, string lineIDs, string whLoginID)
        {
            return DAHelper.First<IntransitDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(intransitIDs, lineIDs)));
        }

        public IntransitDetailInfo GetIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderIDs, string lineIDs, string whLoginID)
        {
            // SQL_BY_ORDER is joined before formatting so its {0} is filled too. If several lines
            // of the order's transfers share the order line, First returns one of them with no
            // fixed order.
            string sql = string.Format(SQL_SELECT + SQL_BY_ORDER + " AND ITD.ORDER_LINE_ID = @ORDER_LINE_ID", whLoginID);
            return DAHelper.First<IntransitDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderIDs), DAHelper.Param("ORDER_LINE_ID", int.Parse(lineIDs))));
        }

        public DataSet GetIntransitDetailByQueryList(List<string> filterList, IntransitDetailQueryEntity intransitDetailQE, string whLoginID)
        {
            // Paged in transfer order, then by line within each transfer.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(filterList), intransitDetailQE, "ITD.INTRANSIT_ID, ITD.LINE_ID"));
        }

        public List<IntransitDetailInfo> GetIntransitDetailListByID(string intransitID, string whLoginID)
        {
            return GetIntransitDetailListByID(null, null, intransitID, whLoginID);
        }

        public List<IntransitDetailInfo> GetIntransitDetailListByID(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID)
        {
            // Ordered by LINE_ID so lines come back in their numbered order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ITD.INTRANSIT_ID = @INTRANSIT_ID ORDER BY ITD.LINE_ID";
            return DAHelper.ToList<IntransitDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INTRANSIT_ID", intransitID)));
        }

        public int InsertIntransitDetail(DataBase dataBase, DbTransaction tran, IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID)
        {
            // Inserts the same line into every listed schema; the result counts rows across all of
            // them.
            return ExecuteAll(dataBase, tran, SQL_INSERT, intransitDetailInfo, dataBaseID);
        }

        public int InsertIntransitDetail(IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID)
        {
            return ExecuteAll(null, null, SQL_INSERT, intransitDetailInfo, dataBaseID);
        }

        public int UpdateIntransitDetail(IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID)
        {
            return ExecuteAll(null, null, SQL_UPDATE, intransitDetailInfo, dataBaseID);
        }

        public int UpdateIntransitDetail(DataBase dataBase, DbTransaction tran, IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID)
        {
            return ExecuteAll(dataBase, tran, SQL_UPDATE, intransitDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Adds the quantity to the line's RECEIVED_QTY or SHIPPED_QTY (updateType names which) and sets its status.
        /// </summary>
        public void UpdateIntransitDetailQty(DataBase dataBase, DbTransaction tran, string orderID, string receiptLineID, string updateType, decimal receivedQty, string intransitDetailStatus, string updatedBy, string whLoginID)
        {
            // Any updateType other than IntransitUpdateType.ShippedQty adds to RECEIVED_QTY.
            string column = updateType == IntransitUpdateType.ShippedQty ? "SHIPPED_QTY" : "RECEIVED_QTY";
            // The column appears in the text twice. COALESCE counts a null total as 0, so a null
            // SHIPPED_QTY plus 5 gives 5 and a second call with 5 gives 10. Every line of the
            // order's transfers with this ORDER_LINE_ID is changed, and receiptLineID is the value
            // matched against ORDER_LINE_ID.
            string sql = string.Format("UPDATE {0}INTRANSIT_DETAIL ITD SET {1} = COALESCE({1}, 0) + @QTY, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_BY_ORDER + " AND ITD.ORDER_LINE_ID = @ORDER_LINE_ID", whLoginID, column);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("QTY", receivedQty), DAHelper.Param("STATUS", intransitDetailStatus), DAHelper.Param("UPDATED_BY", updatedBy),
                DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("ORDER_LINE_ID", int.Parse(receiptLineID)));
        }
    }
}
