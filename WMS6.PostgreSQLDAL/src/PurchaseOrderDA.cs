/*
 * Reads and writes purchase order headers in PURCHASE_ORDER through DAHelper. Every SQL text
 * carries a {0} placeholder, and string.Format fills it with a warehouse prefix before the text
 * runs. Reads use one prefix. Inserts, updates and deletes loop over a list of prefixes and add up
 * the affected row counts. The insert and update statements are built once from the shared COLS
 * list, and their parameters come from DAHelper.Bind applied to the entity and the formatted text.
 * Overloads without a DataBase and DbTransaction pass null for both.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 采购单 (PURCHASE_ORDER)
    /// </summary>
    public class PurchaseOrderDA : IPurchaseOrderDA
    {
        /// <summary>
        /// Column list shared by SQL_INSERT and SQL_UPDATE, so a name added here is written by both
        /// statements. CREATED_BY must stay followed by ", " because SQL_UPDATE strips it by that
        /// exact text.
        /// </summary>
        private const string COLS = "CARRIER, CREATED_BY, DEST_COUNTRY, EXTERNAL_PO_ID, EXTERNAL_PO_ID2, INCO_TERMS, OWNER_ID, PAYMENT_TERM, PLACE_OF_DELIVERY, PLACE_OF_DISCHARGE, PLACE_OF_LOADING, PO_ID, PO_TYPE, REMARK, REQUEST_DELIVERY_DATE, SRC_COUNTRY, STATUS, TRANS_MODE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, VENDOR_ADDRESS, VENDOR_CITY, VENDOR_CONTACT, VENDOR_COUNTRY, VENDOR_EMAIL, VENDOR_FAX, VENDOR_ID, VENDOR_NAME, VENDOR_PHONE, VENDOR_PROV, VENDOR_REF, VENDOR_ZIP, VESSEL, VOYAGE";
        private const string SQL_SELECT = "SELECT PO.* FROM {0}PURCHASE_ORDER PO";
        private static readonly string SQL_INSERT = "INSERT INTO {0}PURCHASE_ORDER (" + COLS + ", IS_ACTIVE, PO_DATE, PO_GROUP) VALUES (@" + COLS.Replace(", ", ", @") + ", COALESCE(@IS_ACTIVE, 'Y'), @PO_DATE, @PO_GROUP)";
        private static readonly string SQL_UPDATE = "UPDATE {0}PURCHASE_ORDER SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), PO_DATE = @PO_DATE, PO_GROUP = @PO_GROUP WHERE PO_ID = @PO_ID";
        private const string SQL_UPDATE_STATUS = "UPDATE {0}PURCHASE_ORDER SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PO_ID = @PO_ID";

        /// <summary>
        /// Formats the statement once per prefix and binds against that exact text, then adds up
        /// the rows affected. An empty prefix list runs nothing and returns 0.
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

        public bool CheckPurchaseOrderIDUnique(DataBase dataBase, DbTransaction tran, string poID, string whLoginID)
        {
            // Returns true when a row with this PO_ID already exists in the one warehouse, so true
            // means the ID is taken.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}PURCHASE_ORDER WHERE PO_ID = @PO_ID", whLoginID), DAHelper.Param("PO_ID", poID));
        }

        public int DeletePurchaseOrder(DataBase dataBase, DbTransaction tran, List<string> poIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list for each prefix, because DAHelper.InList is handed this list and it
                // is then sent as the statement's parameters.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}PURCHASE_ORDER WHERE PO_ID IN {1}", whLoginID, DAHelper.InList(poIDs, ps, "PO_ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllPurchaseOrder(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PO.PO_ID");
        }

        public PurchaseOrderInfo GetPurchaseOrderByID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns the first matching row as an entity, read inside the given transaction when
            // one is passed.
            return DAHelper.First<PurchaseOrderInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE PO.PO_ID = @PO_ID", DAHelper.Param("PO_ID", poID)));
        }

        public PurchaseOrderInfo GetPurchaseOrderByID(string poID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPurchaseOrderByID(null, null, poID, whLoginID, pubParasInfo);
        }

        public DataSet GetPurchaseOrderByQueryList(List<string> purchaseOrderQueryList, PurchaseOrderQueryEntity tempPurchaseOrder, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The filter conditions are joined by DAHelper.Where, and paging uses the query entity
            // with PO_ID descending as the sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(purchaseOrderQueryList), tempPurchaseOrder, "PO.PO_ID DESC"));
        }

        public void InsertPurchaseOrder(DataBase dataBase, DbTransaction tran, PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID)
        {
            ExecuteAll(dataBase, tran, SQL_INSERT, purchaseOrderInfo, dataBaseID);
        }

        public int UpdatePurchaseOrder(PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID)
        {
            return UpdatePurchaseOrder(null, null, purchaseOrderInfo, dataBaseID);
        }

        public int UpdatePurchaseOrder(DataBase dataBase, DbTransaction tran, PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID)
        {
            return ExecuteAll(dataBase, tran, SQL_UPDATE, purchaseOrderInfo, dataBaseID);
        }

        public void UpdatePurchaseOrderStatus(DataBase dataBase, DbTransaction tran, string poIDs, string poStatus, string whLoginID, string userID)
        {
            // Runs in one warehouse only and matches a single PO_ID by equality, although the
            // argument is named poIDs.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_UPDATE_STATUS, whLoginID), DAHelper.Param("STATUS", poStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("PO_ID", poIDs));
        }

        public void UpdatePurchaseOrderStatus(string poID, string poStatus, string whLoginID, string userID)
        {
            UpdatePurchaseOrderStatus(null, null, poID, poStatus, whLoginID, userID);
        }
    }
}
