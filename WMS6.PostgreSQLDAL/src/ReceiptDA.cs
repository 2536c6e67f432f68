/*
 * Reads and writes RECEIPT headers in the warehouse schema whose prefix whLoginID supplies. COLS
 * is written once and produces both the INSERT, with every column as @COLUMN, and the UPDATE, with
 * every column except CREATED_BY as COLUMN = @COLUMN, so a column added there reaches both.
 * Single-row lookups go through GetOne, which binds one where-fragment to @VALUE. List queries go
 * through Find, which adds the DIFF_QTY join and the paging when they are needed. Status updates
 * stamp UPDATED_DATE on the server.
 */
using System;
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
    /// 入库单 (RECEIPT), the ASN header.
    /// </summary>
    public class ReceiptDA : IReceiptDA
    {
        /// <summary>
        /// Names must stay separated by a comma and a space: SQL_INSERT replaces ", " with ", @",
        /// and SQL_UPDATE removes "CREATED_BY, " together with its separator.
        /// </summary>
        private const string COLS = "ADVICE_DATE, ADVICE_NUMBER, ALLOW_AUTO_RECEIPT, ARRIVAL_DATE, CARRIER_ADDRESS, CARRIER_CITY, CARRIER_CONTACT, CARRIER_COUNTRY, CARRIER_EMAIL, CARRIER_FAX, CARRIER_ID, CARRIER_NAME, CARRIER_PHONE, CARRIER_PROV, CARRIER_REF, CARRIER_ZIP, CLOSED_DATE, CONTAINER_QTY, CONTAINER_REF, CONTAINER_TYPE, CORE_RELEASE_ID, CREATED_BY, DECLARATIONS_TYPE, DEPARTURE_PORT, DEST_COUNTRY, DESTINATION_PORT, DRIVER_NAME, EXPECTED_RECEIPT_DATE, EXTERNAL_RECEIPT_ID, EXTERNAL_RECEIPT_ID2, INCO_TERMS, IS_ACTIVE, IS_COPY, IS_DECLARTION, IS_PALLETIZED, IS_TRANSFER, IS_WEIGHT, LOTTABLE_MATCH_REQUIRED, OLD_RECEIPT_ID, OPEN_QTY, OWNER_ID, PACKING_SLIP_NUMBER, PAYMENT_TERM, PLACE_OF_DELIVERY, PLACE_OF_DISCHARGE, PLACE_OF_LOADING, PO_ID, RECEIPT_DATE, RECEIPT_ID, RECEIPT_TYPE, REMARK, RMA, SAP_AUTHENTICATION, SHIP_NAME, SRC_COUNTRY, STATUS, TOTAL_CUBE, TOTAL_EXPECTED_QTY, TOTAL_GROSS_WGT, TOTAL_RECEIVED_QTY, TRACK_INVENTORY_BY, TRAILER_NUMBER, TRAILER_OWNER, TRANSPORTATION_MODE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, VEHICLE_DATE, VEHICLE_NUMBER, VENDOR_ADDRESS, VENDOR_CITY, VENDOR_CONTACT, VENDOR_COUNTRY, VENDOR_EMAIL, VENDOR_FAX, VENDOR_ID, VENDOR_NAME, VENDOR_PHONE, VENDOR_PROV, VENDOR_REF, VENDOR_ZIP, VOYAGE, WAREHOUSE_REF, WH_ID, WORK_ORDER";
        private const string SQL_SELECT = "SELECT R.* FROM {0}RECEIPT R";
        private const string SQL_DIFF = " LEFT JOIN (SELECT RECEIPT_ID, SUM(EXPECTED_QTY - RECEIVED_QTY) AS DIFF_QTY FROM {0}RECEIPT_DETAIL GROUP BY RECEIPT_ID) diff ON diff.RECEIPT_ID = R.RECEIPT_ID";
        private static readonly string SQL_INSERT = "INSERT INTO {0}RECEIPT (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        private static readonly string SQL_UPDATE = "UPDATE {0}RECEIPT SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID";
        /// <summary>
        /// CLOSED_DATE is stamped only when the new status is 'Closed'. Any other status keeps the
        /// stored CLOSED_DATE, so a later status change leaves the earlier close date in place.
        /// </summary>
        private const string SQL_UPDATE_STATUS = "UPDATE {0}RECEIPT SET STATUS = @STATUS, CLOSED_DATE = CASE WHEN @STATUS = 'Closed' THEN LOCALTIMESTAMP ELSE CLOSED_DATE END, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID";

        private static ReceiptInfo GetOne(DataBase dataBase, DbTransaction tran, string where, string value, string whLoginID)
        {
            return DAHelper.First<ReceiptInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + where, DAHelper.Param("VALUE", value)));
        }

        /// <summary>
        /// The query with the sort and page of the query entity, unless a where-fragment brings its own ORDER BY.
        /// </summary>
        private static DataSet Find(List<string> queryWhere, ReceiptQueryEntity query, string whLoginID)
        {
            string where = DAHelper.Where(queryWhere);
            // The DIFF_QTY join is added only when a fragment refers to the diff alias, because
            // without the join a column such as diff.DIFF_QTY would be unknown.
            string sql = string.Format(where.Contains("diff.") ? SQL_SELECT + SQL_DIFF : SQL_SELECT, whLoginID) + where;
            // The ORDER BY test ignores case. When any fragment carries its own ORDER BY, paging
            // and the default newest-ID-first sort are both skipped, so every matching row is
            // returned.
            return DAHelper.Query(sql.ToUpperInvariant().Contains("ORDER BY") ? sql : DAHelper.Page(sql, query, "R.RECEIPT_ID DESC"));
        }

        public bool CheckReceiptIDUnique(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}RECEIPT WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID), DAHelper.Param("RECEIPT_ID", receiptID));
        }

        public void DeleteReceipt(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // The count of deleted rows is discarded. Lines in RECEIPT_DETAIL are not touched by
            // this delete.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RECEIPT WHERE RECEIPT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllReceipt(string whLoginID, PubParasInfo pubParasInfo)
        {
            // pubParasInfo is not used, and the result is not paged.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY R.RECEIPT_ID");
        }

        public DataSet GetOutReceiptByQueryList(List<string> queryString, ReceiptQueryEntity receiptQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same query as GetReceiptByQueryList.
            return Find(queryString, receiptQuery, whLoginID);
        }

        /// <summary>
        /// The receipts of the owner whose CORE_RELEASE_ID is the given ID.
        /// </summary>
        public List<ReceiptInfo> GetReceiptByCRID(string recepitID, string ownerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // recepitID is matched against CORE_RELEASE_ID, not against RECEIPT_ID; pubParasInfo
            // is not used.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE R.CORE_RELEASE_ID = @ID AND R.OWNER_ID = @OWNER_ID ORDER BY R.RECEIPT_ID";
            return DAHelper.ToList<ReceiptInfo>(DAHelper.Query(sql, DAHelper.Param("ID", recepitID), DAHelper.Param("OWNER_ID", ownerID)));
        }

        public ReceiptInfo GetReceiptByExternalID(string externalID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates with null database and transaction.
            return GetReceiptByExternalID(null, null, externalID, whLoginID, pubParasInfo);
        }

        public ReceiptInfo GetReceiptByExternalID(DataBase dataBase, DbTransaction tran, string externalID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // When several receipts share the external ID, the most recently created one is
            // returned.
            return GetOne(dataBase, tran, " WHERE R.EXTERNAL_RECEIPT_ID = @VALUE ORDER BY R.CREATED_DATE DESC", externalID, whLoginID);
        }

        public ReceiptInfo GetReceiptByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Same query as the transactional overload, run with null database and transaction.
            return GetOne(null, null, " WHERE R.RECEIPT_ID = @VALUE", receiptID, whLoginID);
        }

        public ReceiptInfo GetReceiptByID(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetOne(dataBase, tran, " WHERE R.RECEIPT_ID = @VALUE", receiptID, whLoginID);
        }

        public ReceiptInfo GetReceiptByPoID(string poID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // When several receipts carry the PO, the most recently created one is returned.
            return GetOne(null, null, " WHERE R.PO_ID = @VALUE ORDER BY R.CREATED_DATE DESC", poID, whLoginID);
        }

        public DataSet GetReceiptByQueryList(List<string> queryWhere, ReceiptQueryEntity receiptQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return Find(queryWhere, receiptQueryEntity, whLoginID);
        }

        public ReceiptInfo GetReceiptByReceiptID(string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same lookup as GetReceiptByID.
            return GetOne(null, null, " WHERE R.RECEIPT_ID = @VALUE", receiptID, whLoginID);
        }

        /// <summary>
        /// Fills ReceivingWeightInfos with the SKUs (and their styles) of the receipt's LPN lines.
        /// </summary>
        public ReceiptInfo GetReceiptDetailLPNByReceiptID(ReceiptInfo receiptInfo, string whLoginID)
        {
            // DISTINCT gives one row per SKU and style pair. A SKU with no SKU row still appears,
            // with a null SKU_STYLE.
            string sql = string.Format("SELECT DISTINCT RDL.SKU_ID, S.SKU_STYLE FROM {0}RECEIPT_DETAIL_LPN RDL LEFT JOIN {0}SKU S ON S.OWNER_ID = RDL.OWNER_ID AND S.SKU_ID = RDL.SKU_ID WHERE RDL.RECEIPT_ID = @RECEIPT_ID ORDER BY RDL.SKU_ID", whLoginID);
            // receiptInfo must not be null and its ReceiptID must be set. The list is replaced,
            // not merged, and the same object is returned.
            receiptInfo.ReceivingWeightInfos = DAHelper.ToList<ReceivingWeightInfo>(DAHelper.Query(sql, DAHelper.Param("RECEIPT_ID", receiptInfo.ReceiptID)));
            return receiptInfo;
        }

        public void InsertReceipt(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, receiptInfo));
        }

        /// <summary>
        /// Appends the declaration ID to EXTERNAL_RECEIPT_ID (a comma list) of the receipts released under receiptID.
        /// </summary>
        public void UpdateExternalReceiptIDByDIDcr(string declarationsID, string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            UpdateExternalReceiptIDByDIDcr(null, null, declarationsID, receiptID, whLoginID, pubParasInfo);
        }

        public void UpdateExternalReceiptIDByDIDcr(DataBase dataBase, DbTransaction tran, string declarationsID, string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // A null or empty EXTERNAL_RECEIPT_ID becomes the ID alone, and a filled one gets
            // ",ID" appended. For example, "" becomes "D1", and "D1" then becomes "D1,D2". Every
            // receipt whose CORE_RELEASE_ID equals receiptID is changed.
            string sql = string.Format("UPDATE {0}RECEIPT SET EXTERNAL_RECEIPT_ID = CASE WHEN COALESCE(EXTERNAL_RECEIPT_ID, '') = '' THEN @ID ELSE EXTERNAL_RECEIPT_ID || ',' || @ID END, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE CORE_RELEASE_ID = @RECEIPT_ID", whLoginID);
            // pubParasInfo must not be null, because its UserID is read for UPDATED_BY.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("ID", declarationsID), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID), DAHelper.Param("RECEIPT_ID", receiptID));
        }

        public int UpdateReceipt(ReceiptInfo receiptInfo, string whLoginID)
        {
            // Delegates with null database and transaction.
            return UpdateReceipt(null, null, receiptInfo, whLoginID);
        }

        public int UpdateReceipt(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns the count that Execute reports.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, receiptInfo));
        }

        public void UpdateReceiptStatus(string receiptID, string status, string whLoginID, string userID)
        {
            // Delegates with null database and transaction.
            UpdateReceiptStatus(null, null, receiptID, status, whLoginID, userID);
        }

        public void UpdateReceiptStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string whLoginID, string userID)
        {
            // Only STATUS, UPDATED_BY and the dates change; CLOSED_DATE follows the rule in
            // SQL_UPDATE_STATUS.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_UPDATE_STATUS, whLoginID), DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("RECEIPT_ID", receiptID));
        }

        public void UpdateReceiptStatusAndDate(DataBase dataBase, DbTransaction tran, string receiptID, DateTime receiptDate, string receiptStatus, string whLoginID, string userID)
        {
            string sql = string.Format("UPDATE {0}RECEIPT SET STATUS = @STATUS, RECEIPT_DATE = COALESCE(@RECEIPT_DATE, RECEIPT_DATE), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID);
            // DateTime.MinValue is sent as null, and COALESCE then keeps the stored RECEIPT_DATE.
            // Any other date overwrites it.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", receiptStatus), DAHelper.Param("RECEIPT_DATE", receiptDate == DateTime.MinValue ? (object)null : receiptDate),
                DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("RECEIPT_ID", receiptID));
        }
    }
}
