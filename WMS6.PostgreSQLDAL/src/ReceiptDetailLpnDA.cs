/*
 * Reads and writes the lines of RECEIPT_DETAIL_LPN in the warehouse schema whose prefix arrives as
 * whLoginID and replaces {0} in front of the table name. Reads of full lines go through Lines,
 * which appends a WHERE fragment to one SELECT and turns the result into ReceiptDetailInfo objects
 * with ReceiptDetailDA.ToDetails. Key parameters, paging, history SQL and copy SQL also come from
 * ReceiptDetailDA. Full inserts and updates go through Write, which binds the entity and its lot
 * against SQL built from the COLS list. Narrower updates set only the columns they name. Methods
 * that take a DataBase and DbTransaction hand them to DAHelper, and the overloads without them
 * pass null for both.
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
    /// 入库单码盘明细 (RECEIPT_DETAIL_LPN): the lines of a palletized receipt, one per LPN, read as ReceiptDetailInfo.
    /// </summary>
    public class ReceiptDetailLpnDA : IReceiptDetailLpnDA
    {
        /// <summary>
        /// The one column list behind both SQL_INSERT and SQL_UPDATE, so a column added here is
        /// written by both and needs an entity value or parameter of the same name. The insert's
        /// column list and value list come from this same string, so they always pair up in order.
        /// </summary>
        private const string COLS = "ADJUSTED_QTY, ALT_SKU_ID, CASE_CNT, CASE_ID, CONDITION_CODE, CREATED_BY, CROSS_DOCK_ID, CUBE, DISPOSITION_CODE, DISPOSITION_TYPE, EFFECTIVE_DATE, EXPECTED_QTY, EXTERN_LINE_ID, EXTERN_RECEIPT_ID, GROSS_WGT, HEIGHT, INNER_PACK, LENGTH, LPN_ID, MATCH_LOTTABLE, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, OWNER_ID, PACK_ID, PALLET, PALLET_ID, PO_ID, PO_LINE_ID, QC_AUTO_ADJUST, QC_INSPECTED_QTY, QC_REJ_REASON, QC_REJECTED_QTY, QC_REQUIRED, QC_STATUS, QC_USER, REASON_CODE, RECEIPT_ID, RECEIPT_LINE_ID, RECEIVED_DATE, RECEIVED_QTY, REJECTED_QTY, REMARK, RETURN_CONDITION, RETURN_REASON, RETURN_TYPE, RMA, SKU_ID, STATUS, TARIFF_ID, TO_LOC, TO_LOT, TO_LPN_ID, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_ID, UPDATED_BY, VENDOR_ID, VENDOR_NAME, WH_ID, WIDTH, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, EXTERNAL_LOT, PRODUCE_DATE, EXPIRY_DATE, RECEIPT_DATE, DECLARATION_QTY, EXTENDED_PRICE";
        private const string SQL_SELECT = "SELECT RD.* FROM {0}RECEIPT_DETAIL_LPN RD";
        private const string SQL_KEY = " WHERE RD.RECEIPT_ID = @RECEIPT_ID AND RD.RECEIPT_LINE_ID = @RECEIPT_LINE_ID";
        /// <summary>
        /// The same key as SQL_KEY but without the RD alias, because the UPDATE statements name the
        /// table without one.
        /// </summary>
        private const string SQL_LINE = " WHERE RECEIPT_ID = @RECEIPT_ID AND RECEIPT_LINE_ID = @RECEIPT_LINE_ID";
        private static readonly string SQL_INSERT = "INSERT INTO {0}RECEIPT_DETAIL_LPN (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        private static readonly string SQL_UPDATE = "UPDATE {0}RECEIPT_DETAIL_LPN SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP" + SQL_LINE;
        private static readonly string SQL_COPY = ReceiptDetailDA.CopySql("RECEIPT_DETAIL_LPN", COLS);

        /// <summary>
        /// The where text is appended straight after the formatted SELECT, so it must begin with "
        /// WHERE " and refer to the table as RD.
        /// </summary>
        private static List<ReceiptDetailInfo> Lines(DataBase dataBase, DbTransaction tran, string where, string whLoginID, params DbParameter[] ps)
        {
            return ReceiptDetailDA.ToDetails(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + where, ps));
        }

        /// <summary>
        /// Runs the SQL with the entity's values and the lot's; a ReceiptDetailLpnInfo (line null) has no declaration quantity nor extended price.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, object entity, ReceiptLotInfo lot, ReceiptDetailInfo line)
        {
            // LotParams always receives a ReceiptDetailInfo; when there is no line, an empty one
            // is passed.
            List<DbParameter> ps = new List<DbParameter>(ReceiptDetailDA.LotParams(lot, line ?? new ReceiptDetailInfo()));
            // SQL_INSERT names every COLS column, including DECLARATION_QTY and EXTENDED_PRICE, so
            // these two still need values when the entity has no line.
            if (line == null)
            {
                ps.Add(DAHelper.Param("DECLARATION_QTY", 0m));
                ps.Add(DAHelper.Param("EXTENDED_PRICE", null));
            }
            // The extra parameters go to Bind together with the SQL text and the entity, and the
            // affected row count is returned.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, entity, ps.ToArray()));
        }

        public void DeleteReceiptDetailLpn(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps while the SQL text is being built. The next argument, ps.ToArray(),
            // is evaluated after that, so the array holds the list's parameters. Every LPN line of
            // each listed receipt is removed.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RECEIPT_DETAIL_LPN WHERE RECEIPT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public void DeleteReceiptDetailLpn(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID)
        {
            // Removes all LPN lines of this one receipt.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID), ReceiptDetailDA.ReceiptParam(receiptID));
        }

        public DataSet GetReceiptDetailByPagerQueryList(List<string> queryString, ReceiptDetailQueryEntity receiptDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Copies the caller's conditions before adding the receipt filter, so queryString
            // itself stays unchanged.
            List<string> where = new List<string>(queryString) { "RD.RECEIPT_ID = @RECEIPT_ID" };
            // Pages in line order; the receipt ID is taken from the query entity, not from the
            // condition list.
            return ReceiptDetailDA.Pager(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), receiptDetailQueryEntity, "RD.RECEIPT_LINE_ID", ReceiptDetailDA.ReceiptParam(receiptDetailQueryEntity.ReceiptID));
        }

        public List<ReceiptDetailInfo> GetReceiptDetailListByPoID(DataBase dataBase, DbTransaction tran, string poID, string poLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // poLineID is parsed as an int, so null or non-numeric text throws before any query
            // runs. Lines come back in receipt order, then line order.
            return Lines(dataBase, tran, " WHERE RD.PO_ID = @PO_ID AND RD.PO_LINE_ID = @PO_LINE_ID ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID", whLoginID,
                DAHelper.Param("PO_ID", poID), DAHelper.Param("PO_LINE_ID", int.Parse(poLineID)));
        }

        /// <summary>
        /// The receipt's lines (all receipts' when receiptID is empty) that match the where-fragment on RD.
        /// </summary>
        public List<ReceiptDetailInfo> GetReceiptDetailListByWhere(string receiptID, string where, string whLoginID, PubParasInfo pubParasInfo)
        {
            // A null receiptID becomes '', which makes "@RECEIPT_ID = ''" true and turns the
            // receipt filter off. The where text is spliced in as it is, so it must name RD
            // columns.
            return Lines(null, null, " WHERE (@RECEIPT_ID = '' OR RD.RECEIPT_ID = @RECEIPT_ID)" + (string.IsNullOrEmpty(where) ? "" : " AND " + where) + " ORDER BY RD.RECEIPT_ID, RD.RECEIPT_LINE_ID",
                whLoginID, ReceiptDetailDA.ReceiptParam(receiptID ?? ""));
        }

        public ReceiptDetailInfo GetReceiptDetailLpnByID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Receipt plus line is the key, so at most one row is expected; the method returns
            // null when none is found.
            List<ReceiptDetailInfo> list = Lines(dataBase, tran, SQL_KEY, whLoginID, ReceiptDetailDA.Key(receiptID, receiptLineID));
            return list.Count > 0 ? list[0] : null;
        }

        public List<ReceiptDetailInfo> GetReceiptDetailLpnListByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates with no DataBase and no transaction.
            return GetReceiptDetailLpnListByID(null, null, receiptID, whLoginID, pubParasInfo);
        }

        public List<ReceiptDetailInfo> GetReceiptDetailLpnListByID(DataBase dataBase, DbTransaction tran, string tempID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // tempID is bound as the receipt ID, and the lines come back in line order.
            return Lines(dataBase, tran, " WHERE RD.RECEIPT_ID = @RECEIPT_ID ORDER BY RD.RECEIPT_LINE_ID", whLoginID, ReceiptDetailDA.ReceiptParam(tempID));
        }

        public DataSet GetReceiptDetailTotalExpectedAndReceivedQty(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID)
        {
            // SUM over no rows gives NULL, so COALESCE makes a receipt with no lines report 0 and
            // 0. The DataSet therefore always has one row.
            string sql = string.Format("SELECT COALESCE(SUM(EXPECTED_QTY), 0) AS TOTAL_EXPECTED_QTY, COALESCE(SUM(RECEIVED_QTY), 0) AS TOTAL_RECEIVED_QTY FROM {0}RECEIPT_DETAIL_LPN WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, ReceiptDetailDA.ReceiptParam(receiptID));
        }

        public DataSet GetReceiptHistoryByPagerQueryList(List<string> queryString, ReceiptHistoryQueryEntity receiptHistoryQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The history SQL comes from ReceiptDetailDA.History for this table and is paged by
            // transaction ID.
            return ReceiptDetailDA.Pager(ReceiptDetailDA.History(whLoginID, "RECEIPT_DETAIL_LPN", queryString), receiptHistoryQueryEntity, "TRANS_ID", ReceiptDetailDA.ReceiptParam(receiptHistoryQueryEntity.ReceiptID));
        }

        public List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByID(string recepitID, string whLoginID)
        {
            // Runs with no extra conditions and sorts by IT.TRANS_ID, using the transaction alias
            // that the History SQL provides.
            return DAHelper.ToList<ReceiptHistoryInfo>(DAHelper.Query(ReceiptDetailDA.History(whLoginID, "RECEIPT_DETAIL_LPN", null) + " ORDER BY IT.TRANS_ID", ReceiptDetailDA.ReceiptParam(recepitID)));
        }

        public List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByWhere(string receiptID, string sql, string whLoginID)
        {
            // The caller's sql is passed as a single condition, so it must be a fragment that is
            // valid inside History's WHERE.
            string text = ReceiptDetailDA.History(whLoginID, "RECEIPT_DETAIL_LPN", new List<string> { sql }) + " ORDER BY IT.TRANS_ID";
            return DAHelper.ToList<ReceiptHistoryInfo>(DAHelper.Query(text, ReceiptDetailDA.ReceiptParam(receiptID)));
        }

        public int InsertReceiptDetailLpn(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Passes the detail as both entity and line, so its own declaration quantity and
            // extended price are written; no caller transaction is used.
            return Write(null, null, string.Format(SQL_INSERT, whLoginID), receiptDetailInfo, receiptDetailInfo.ReceiptLot, receiptDetailInfo);
        }

        public int InsertReceiptDetailLpn(DataBase dataBase, DbTransaction tran, ReceiptDetailLpnInfo receiptDetailLpnInfo, string whLoginID)
        {
            // Passes no line, so Write supplies DECLARATION_QTY 0 and EXTENDED_PRICE null.
            return Write(dataBase, tran, string.Format(SQL_INSERT, whLoginID), receiptDetailLpnInfo, receiptDetailLpnInfo.ReceiptLot, null);
        }

        public void IsCopyReceiptDetailLpn(DataBase dataBase, DbTransaction tran, string receiptID, string oldReceiptID, string userID, string whLoginID)
        {
            DAHelper.Execute(dataBase, tran, string.Format(SQL_COPY, whLoginID), DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("OLD_RECEIPT_ID", oldReceiptID), DAHelper.Param("USER_ID", userID));
        }

        public void ReceiptDetailLpnPriceChanges(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, double price, double totalPrice, string whLoginID, string userID)
        {
            // Only the two prices and the audit columns change. totalPrice is written as given,
            // not worked out from price.
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL_LPN SET UNIT_PRICE = @UNIT_PRICE, EXTENDED_PRICE = @EXTENDED_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_LINE, whLoginID);
            List<DbParameter> ps = new List<DbParameter>(ReceiptDetailDA.Key(receiptID, lineID)) { DAHelper.Param("UNIT_PRICE", price), DAHelper.Param("EXTENDED_PRICE", totalPrice), DAHelper.Param("UPDATED_BY", userID) };
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// Adds qty to DECLARATION_QTY, or takes it off when operation is "DELETE" (a deleted declaration).
        /// </summary>
        public void UpdateReceiptDeclarationQtyByReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, decimal qty, string operation, string userID, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL_LPN SET DECLARATION_QTY = COALESCE(DECLARATION_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_LINE, whLoginID);
            // Only the exact text "DELETE" (case-sensitive) negates the amount; any other
            // operation adds it. COALESCE counts a null quantity as 0: from null, adding 5 gives
            // 5, and a later DELETE of 2 leaves 3.
            List<DbParameter> ps = new List<DbParameter>(ReceiptDetailDA.Key(receiptID, receiptLineID)) { DAHelper.Param("QTY", operation == "DELETE" ? -qty : qty), DAHelper.Param("UPDATED_BY", userID) };
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int UpdateReceiptDetailLpn(ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Delegates with no DataBase and no transaction.
            return UpdateReceiptDetailLpn(null, null, receiptDetailInfo, whLoginID);
        }

        public int UpdateReceiptDetailLpn(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Overwrites every COLS column except CREATED_BY on the row matched by receipt and
            // line, and returns 0 when that line does not exist.
            return Write(dataBase, tran, string.Format(SQL_UPDATE, whLoginID), receiptDetailInfo, receiptDetailInfo.ReceiptLot, receiptDetailInfo);
        }

        public void UpdateReceiptDetailLpnStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string userID, string whLoginID)
        {
            // Sets the status on every line of the receipt at once.
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL_LPN SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RECEIPT_ID = @RECEIPT_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("RECEIPT_ID", receiptID));
        }

        /// <summary>
        /// Writes what receiving changes on a line: quantity, status, dates, lot and where it went.
        /// </summary>
        public void UpdateReceiptDetailStatus4Receiving(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // Only the receiving columns listed here change; all other columns keep their values.
            string sql = string.Format("UPDATE {0}RECEIPT_DETAIL_LPN SET RECEIVED_QTY = @RECEIVED_QTY, STATUS = @STATUS, RECEIVED_DATE = @RECEIVED_DATE, RECEIPT_DATE = @RECEIPT_DATE, TO_LOC = @TO_LOC, TO_LOT = @TO_LOT,"
                + " LPN_ID = @LPN_ID, TO_LPN_ID = @TO_LPN_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_LINE, whLoginID);
            // Goes through Write, so the full set of entity and lot parameters is built, though
            // this SQL names only some of them. The row count is discarded.
            Write(dataBase, tran, sql, receiptDetailInfo, receiptDetailInfo.ReceiptLot, receiptDetailInfo);
        }
    }
}
