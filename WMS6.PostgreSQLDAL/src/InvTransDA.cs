/*
 * Reads and writes INV_TRANS, the stock transaction log, in PostgreSQL, with the table prefix
 * formatted in from whLoginID. Transactions are inserted with status 'OK' and the current time
 * unless the entity gives other values. They are looked up by ID, date, receipt line, a caller's
 * where clause or a paged query. Updates change status, quantity, unit price or dates in place,
 * for one TRANS_ID, for a lot or for the rows that share a DOC_ID; SQL_BY_DOC narrows the document
 * updates by transaction type and source type.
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
    /// 库存交易 (INV_TRANS): one row per stock movement; DOC_ID is the source document (for a shipment the
    /// pick detail).
    /// </summary>
    public class InvTransDA : IInvTransDA
    {
        private const string SQL_SELECT = "SELECT IT.* FROM {0}INV_TRANS IT";
        private const string SQL_INSERT = "INSERT INTO {0}INV_TRANS (TRANS_ID, WH_ID, TRANS_TYPE, SOURCE_TRANS_TYPE, DOC_ID, DOC_LINE_ID, OWNER_ID, SKU_ID, DESCR, LOT, FROM_LOC, TO_LOC, FROM_LPN_ID, TO_LPN_ID, QTY, UOM_ID, UOM_QTY, UOM_CALC, PACK_ID, CASE_CNT, INNER_PACK, PALLET, CUBE, GROSS_WGT, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, UNIT_PRICE, STATUS, HOLD_CODE, TRANS_DATE, RECEIPT_ID, RECEIPT_LINE_ID, RECEIPT_DATE, PRODUCE_DATE, EXPIRY_DATE, EXTERNAL_LOT, VENDOR_ID, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, CREATED_BY, UPDATED_BY) VALUES (@TRANS_ID, @WH_ID, @TRANS_TYPE, @SOURCE_TRANS_TYPE, @DOC_ID, @DOC_LINE_ID, @OWNER_ID, @SKU_ID, @DESCR, @LOT, @FROM_LOC, @TO_LOC, @FROM_LPN_ID, @TO_LPN_ID, @QTY, @UOM_ID, @UOM_QTY, @UOM_CALC, @PACK_ID, @CASE_CNT, @INNER_PACK, @PALLET, @CUBE, @GROSS_WGT, @NET_WGT, @OTHER_UNIT1, @OTHER_UNIT2, @UNIT_PRICE, COALESCE(@STATUS, 'OK'), @HOLD_CODE, COALESCE(@TRANS_DATE, LOCALTIMESTAMP), @RECEIPT_ID, @RECEIPT_LINE_ID, @RECEIPT_DATE, @PRODUCE_DATE, @EXPIRY_DATE, @EXTERNAL_LOT, @VENDOR_ID, @LOT_ATTR01, @LOT_ATTR02, @LOT_ATTR03, @LOT_ATTR04, @LOT_ATTR05, @LOT_ATTR06, @LOT_ATTR07, @LOT_ATTR08, @LOT_ATTR09, @LOT_ATTR10, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Selects a document's rows of one transaction type and source type; the ship-date and
        /// status-by-document updates use it.
        /// </summary>
        private const string SQL_BY_DOC = " WHERE DOC_ID = @DOC_ID AND TRANS_TYPE = @TRANS_TYPE AND SOURCE_TRANS_TYPE = @SOURCE_TRANS_TYPE";

        public DataSet GetAllInvTrans(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Every transaction, ordered by TRANS_ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY IT.TRANS_ID");
        }

        /// <summary>
        /// The transactions of the day (yyyy-MM-dd).
        /// </summary>
        public List<InvTransInfo> GetInvTransByExecuteDate(string executeDate, string whLoginID)
        {
            // Both sides are cast to DATE, so the time of day is ignored and executeDate must be
            // text that PostgreSQL can cast to a date; only transactions with status 'OK' are
            // returned.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CAST(IT.TRANS_DATE AS DATE) = CAST(@EXECUTE_DATE AS DATE) AND IT.STATUS = 'OK' ORDER BY IT.TRANS_ID";
            return DAHelper.ToList<InvTransInfo>(DAHelper.Query(sql, DAHelper.Param("EXECUTE_DATE", executeDate)));
        }

        public InvTransInfo GetInvTransByID(DataBase dataBase, DbTransaction tran, string transID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IT.TRANS_ID = @TRANS_ID";
            // Looks up by TRANS_ID; First takes the first row of the result.
            return DAHelper.First<InvTransInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANS_ID", transID)));
        }

        public InvTransInfo GetInvTransByID(string transID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetInvTransByID(null, null, transID, whLoginID, pubParasInfo);
        }

        public DataSet GetInvTransByQueryList(List<string> templist, InvTransQueryEntity transQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The where fragments fill the WHERE clause, and Page sorts by descending TRANS_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(templist), transQuery, "IT.TRANS_ID DESC"));
        }

        /// <summary>
        /// The latest transaction of the receipt line.
        /// </summary>
        public InvTransInfo GetInvTransByReceiptID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Takes the last entry of the list ordered by ROW_ID, or null when the line has none.
            List<InvTransInfo> list = GetInvTransListByReceiptID(dataBase, tran, receiptID, receiptLineID, whLoginID, pubParasInfo);
            return list.Count > 0 ? list[list.Count - 1] : null;
        }

        /// <summary>
        /// The first transaction that the given where clause (" WHERE IT. ...") finds.
        /// </summary>
        public InvTransInfo GetInvTransByWhere(string where, string whLoginID, PubParasInfo pubParasInfo)
        {
            // where is appended as given, so it must begin with " WHERE" and qualify columns with
            // IT; the lowest TRANS_ID among the matches is returned.
            return DAHelper.First<InvTransInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + where + " ORDER BY IT.TRANS_ID LIMIT 1"));
        }

        public List<InvTransInfo> GetInvTransListByReceiptID(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // RECEIPT_LINE_ID is cast to INTEGER in SQL, so lineID must be numeric text or the
            // statement fails.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IT.RECEIPT_ID = @RECEIPT_ID AND IT.RECEIPT_LINE_ID = CAST(@RECEIPT_LINE_ID AS INTEGER) ORDER BY IT.ROW_ID";
            return DAHelper.ToList<InvTransInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("RECEIPT_LINE_ID", lineID)));
        }

        public int InsertInvTrans(DataBase dataBase, DbTransaction tran, InvTransInfo invTransInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // A null STATUS becomes 'OK' and a null TRANS_DATE becomes the current local time.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invTransInfo));
        }

        public int InsertInvTrans(InvTransInfo invTransInfo, string whLoginID)
        {
            return InsertInvTrans(null, null, invTransInfo, whLoginID);
        }

        /// <summary>
        /// Sets the quantity of the pick detail's transactions to the quantity given.
        /// </summary>
        public int UpdateInvTransPickedQty(DataBase dataBase, DbTransaction tran, string pickDetailID, decimal difQty, string updatedBy, string whLoginID)
        {
            // Matches on DOC_ID alone, so every transaction of the pick detail, whatever its type,
            // gets QTY set to difQty rather than adjusted by it.
            string sql = string.Format("UPDATE {0}INV_TRANS SET QTY = @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DOC_ID = @DOC_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("QTY", difQty), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("DOC_ID", pickDetailID));
        }

        public int UpdateInvTransUnitPriceByLot(DataBase dataBase, DbTransaction tran, string lot, float price, string whLoginID, string userID)
        {
            // Sets the price on every transaction of the lot, whatever its document.
            string sql = string.Format("UPDATE {0}INV_TRANS SET UNIT_PRICE = @UNIT_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("UNIT_PRICE", price), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("LOT", lot));
        }

        /// <summary>
        /// Dates the document's transactions of the type to the actual ship date.
        /// </summary>
        public int UpdateTransCreatedDateByDocID(DataBase dataBase, DbTransaction tran, string pickDetailID, string transType, string transSourceType, string userID, string actualShipDate, string whLoginID)
        {
            // TRANS_DATE and CREATED_DATE both take the ship date, cast in SQL from the string, so
            // actualShipDate must be text that PostgreSQL can read as a timestamp.
            string sql = string.Format("UPDATE {0}INV_TRANS SET TRANS_DATE = CAST(@TRANS_DATE AS TIMESTAMP), CREATED_DATE = CAST(@TRANS_DATE AS TIMESTAMP), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_BY_DOC, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("TRANS_DATE", actualShipDate), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DOC_ID", pickDetailID),
                DAHelper.Param("TRANS_TYPE", transType), DAHelper.Param("SOURCE_TRANS_TYPE", transSourceType));
        }

        public int UpdateTransStatus(DataBase dataBase, DbTransaction tran, string transID, string updatedBy, string transStatus, string whLoginID)
        {
            // Changes one transaction by TRANS_ID; returns 0 when no row has that ID.
            string sql = string.Format("UPDATE {0}INV_TRANS SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANS_ID = @TRANS_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", transStatus), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("TRANS_ID", transID));
        }

        public int UpdateTransStatusByDocID(DataBase dataBase, DbTransaction tran, string pickDetailID, string transType, string transSourceType, string userID, string transStatus, string whLoginID)
        {
            // Narrowed by SQL_BY_DOC, so only the pick detail's transactions of this type and
            // source type change status.
            string sql = string.Format("UPDATE {0}INV_TRANS SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_BY_DOC, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", transStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DOC_ID", pickDetailID),
                DAHelper.Param("TRANS_TYPE", transType), DAHelper.Param("SOURCE_TRANS_TYPE", transSourceType));
        }
    }
}
