/*
 * Reads and writes purchase order lines in PURCHASE_ORDER_DETAIL, each keyed by PO_ID plus an
 * integer LINE_ID. SQL texts hold a {0} warehouse prefix that string.Format fills. Writes loop
 * over a list of prefixes and add up the affected rows. Insert and update statements are built
 * once from the shared COLS list and bound from the entity through DAHelper.Bind. Statements
 * written by hand build their key parameters through Key, which makes the line ID an int before
 * anything runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 采购单明细 (PURCHASE_ORDER_DETAIL)
    /// </summary>
    public class PurchaseOrderDetailDA : IPurchaseOrderDetailDA
    {
        /// <summary>
        /// Shared by SQL_INSERT and SQL_UPDATE. CREATED_BY must stay followed by ", " for
        /// SQL_UPDATE to strip it.
        /// </summary>
        private const string COLS = "ADJUSTED_QTY, ALT_SKU_ID, CREATED_BY, EXTERNAL_LINE_ID, EXTERNAL_PO_ID, LINE_ID, ORDERED_QTY, OWNER_ID, PACK_ID, PO_ID, QC_AUTO_ADJUST, QC_REQUIRED, RECEIVED_QTY, REJECTED_QTY, REMARK, SKU_DESC, SKU_ID, STATUS, TOTAL_CUBE, TOTAL_GROSS_WEIGHT, TOTAL_NET_WEIGHT, TOTAL_PRICE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_ID, UPDATED_BY";
        private const string SQL_SELECT = "SELECT POD.* FROM {0}PURCHASE_ORDER_DETAIL POD";
        /// <summary>
        /// Composite key clause, whose parameters come from Key.
        /// </summary>
        private const string SQL_KEY = " WHERE POD.PO_ID = @PO_ID AND POD.LINE_ID = @LINE_ID";
        /// <summary>
        /// Every column, keys included, comes from a parameter, with no database defaults.
        /// </summary>
        private static readonly string SQL_INSERT = "INSERT INTO {0}PURCHASE_ORDER_DETAIL (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        private static readonly string SQL_UPDATE = "UPDATE {0}PURCHASE_ORDER_DETAIL SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP WHERE PO_ID = @PO_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Formats per prefix, binds to that text and adds up the counts. An empty list returns 0.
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

        /// <summary>
        /// int.Parse makes LINE_ID an integer parameter, so "3" binds as 3. A null or non-numeric
        /// lineID throws before any SQL runs.
        /// </summary>
        private static DbParameter[] Key(string poID, string lineID)
        {
            return new DbParameter[] { DAHelper.Param("PO_ID", poID), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }

        public bool CheckPurchaseOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string poID, string lineID, string whLoginID)
        {
            // True when the line already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(poID, lineID));
        }

        public bool CheckPurchaseOrderDetailIDUnique(string poID, string lineID, string whLoginID)
        {
            return CheckPurchaseOrderDetailIDUnique(null, null, poID, lineID, whLoginID);
        }

        /// <summary>
        /// Deletes every line of the orders.
        /// </summary>
        public int DeletePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, List<string> poIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A new list per prefix, which DAHelper.InList receives and the DELETE then uses
                // as its parameters.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}PURCHASE_ORDER_DETAIL WHERE PO_ID IN {1}", whLoginID, DAHelper.InList(poIDs, ps, "PO_ID")), ps.ToArray());
            }
            return count;
        }

        public int DeletePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, List<string> poIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Pairs poIDs[i] with lineIDs[i], so lineIDs needs at least as many items. Two
                // prefixes with three pairs run six single-row deletes.
                for (int i = 0; i < poIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}PURCHASE_ORDER_DETAIL WHERE PO_ID = @PO_ID AND LINE_ID = @LINE_ID", whLoginID), Key(poIDs[i], lineIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllPurchaseOrderDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Sorted by order, then by line within the order.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY POD.PO_ID, POD.LINE_ID");
        }

        public PurchaseOrderDetailInfo GetPurchaseOrderDetailByID(string poID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPurchaseOrderDetailByID(null, null, poID, lineID, whLoginID, pubParasInfo);
        }

        public PurchaseOrderDetailInfo GetPurchaseOrderDetailByID(DataBase dataBase, DbTransaction tran, string poIDs, string lineIDs, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Single key values despite the plural names. The first matching row is returned as an
            // entity.
            return DAHelper.First<PurchaseOrderDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(poIDs, lineIDs)));
        }

        public List<PurchaseOrderDetailInfo> GetPurchaseOrderDetailListByID(string poID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPurchaseOrderDetailListByID(null, null, poID, whLoginID, pubParasInfo);
        }

        public List<PurchaseOrderDetailInfo> GetPurchaseOrderDetailListByID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Lines of one order in LINE_ID order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE POD.PO_ID = @PO_ID ORDER BY POD.LINE_ID";
            return DAHelper.ToList<PurchaseOrderDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PO_ID", poID)));
        }

        public int InsertPurchaseOrderDetail(DataBase dataBase, DbTransaction tran, PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID)
        {
            return ExecuteAll(dataBase, tran, SQL_INSERT, purchaseOrderDetailInfo, dataBaseID);
        }

        public int InsertPurchaseOrderDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID)
        {
            // Passes null connection and transaction to ExecuteAll.
            return ExecuteAll(null, null, SQL_INSERT, purchaseOrderDetailInfo, dataBaseID);
        }

        public void PurchaseOrderDetailPriceChanges(DataBase dataBase, DbTransaction tran, string poID, string poLineID, float price, float totalprice, string whLoginID, string userID)
        {
            string sql = string.Format("UPDATE {0}PURCHASE_ORDER_DETAIL SET UNIT_PRICE = @UNIT_PRICE, TOTAL_PRICE = @TOTAL_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PO_ID = @PO_ID AND LINE_ID = @LINE_ID", whLoginID);
            // The key parameters from Key come first, then price, total and user. Only the single
            // warehouse in whLoginID is changed.
            List<DbParameter> ps = new List<DbParameter>(Key(poID, poLineID)) { DAHelper.Param("UNIT_PRICE", price), DAHelper.Param("TOTAL_PRICE", totalprice), DAHelper.Param("UPDATED_BY", userID) };
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int UpdatePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID)
        {
            return ExecuteAll(dataBase, tran, SQL_UPDATE, purchaseOrderDetailInfo, dataBaseID);
        }

        public int UpdatePurchaseOrderDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID)
        {
            // Same as the transactional overload, with null connection and transaction.
            return ExecuteAll(null, null, SQL_UPDATE, purchaseOrderDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Sets the status of every line of the order.
        /// </summary>
        public void UpdatePurchaseOrderDetailStatus(DataBase dataBase, DbTransaction tran, string poIDs, string poStatus, string whLoginID, string userID)
        {
            string sql = string.Format("UPDATE {0}PURCHASE_ORDER_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PO_ID = @PO_ID", whLoginID);
            // Runs in one warehouse only, and binds the single poIDs value to PO_ID by equality.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", poStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("PO_ID", poIDs));
        }
    }
}
