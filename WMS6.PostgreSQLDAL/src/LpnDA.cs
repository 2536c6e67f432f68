/*
 * Reads and writes LPN rows in the whLoginID-prefixed table. The insert and full update statements
 * are built once from the COLS list, so the two stay in step with it. The search query joins
 * stock, receipt and order tables so that filters can refer to them. LPN numbering is read back as
 * text: the highest LPN of a document, or the highest with a given prefix and length.
 * GetNextLpnByDocID cuts the four-digit tail from the document's highest LPN. Updates come in
 * three shapes: quantity only, status only, or every column but CREATED_BY.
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
    /// 托盘/箱号 (LPN). Generated inbound LPNs are YYMM, a five-digit serial, a four-digit tail and 0000.
    /// </summary>
    public class LpnDA : ILpnDA
    {
        /// <summary>
        /// Drives both SQL_INSERT and SQL_UPDATE, so a column added here is written by both and
        /// needs a matching property on LpnInfo.
        /// </summary>
        private const string COLS = "WH_ID, LPN_ID, QTY, STATUS, PACK_ID, PUTAWAY_TI, PUTAWAY_HI, IPSKEY, CREATED_BY, UPDATED_BY, DOC_ID, DOC_TYPE, IS_ACTIVE, EXTERN_ID";
        private const string SQL_SELECT = "SELECT L.* FROM {0}LPN L";
        /// <summary>
        /// The LEFT JOINs keep LPNs that have no stock row, receipt or order. DISTINCT removes the
        /// duplicates that appear when an LPN has several INV_LOT_LOC_LPN rows. DOC_TYPE 'IN' links
        /// to a receipt and 'OT' to an order.
        /// </summary>
        private const string SQL_QUERY = "SELECT DISTINCT L.* FROM {0}LPN L LEFT JOIN {0}INV_LOT_LOC_LPN ILLL ON ILLL.LPN_ID = L.LPN_ID"
            + " LEFT JOIN {0}RECEIPT R ON R.RECEIPT_ID = L.DOC_ID AND L.DOC_TYPE = 'IN' LEFT JOIN {0}ORDERS O ON O.ORDER_ID = L.DOC_ID AND L.DOC_TYPE = 'OT'";
        private const string SQL_MAX_BY_DOC = "SELECT MAX(LPN_ID) FROM {0}LPN WHERE DOC_ID = @DOC_ID AND DOC_TYPE = @DOC_TYPE";
        private static readonly string SQL_INSERT = "INSERT INTO {0}LPN (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        private static readonly string SQL_UPDATE = "UPDATE {0}LPN SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP WHERE LPN_ID = @LPN_ID";
        private const string SQL_UPDATE_QTY = "UPDATE {0}LPN SET QTY = @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LPN_ID = @LPN_ID";
        private const string SQL_UPDATE_STATUS = "UPDATE {0}LPN SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LPN_ID = @LPN_ID";

        public bool CheckLpnIDUnique(DataBase dataBase, DbTransaction tran, string toLpnID, string whLoginID)
        {
            // True when the LPN already exists.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}LPN WHERE LPN_ID = @LPN_ID", whLoginID), DAHelper.Param("LPN_ID", toLpnID));
        }

        public bool CheckLpnIDUnique(string lpnID, string whLoginID)
        {
            return CheckLpnIDUnique(null, null, lpnID, whLoginID);
        }

        public int DeleteLpn(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList returns the IN list text and adds its parameters to ps, so ps.ToArray() must
            // run after the call.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}LPN WHERE LPN_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        /// <summary>
        /// Deletes the LPNs of the documents of the type (LpnDocType).
        /// </summary>
        public void DeleteLpnByDocID(DataBase dataBase, DbTransaction tran, List<string> ids, string type, string whLoginID)
        {
            // DOC_TYPE is put in the list first, and InList then appends the ID parameters after
            // it.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("DOC_TYPE", type) };
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}LPN WHERE DOC_TYPE = @DOC_TYPE AND DOC_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public void ExecuteLpnHold(DataBase dataBase, DbTransaction tran, string holdStatus, string lpnID, string updatedBy, string whLoginID)
        {
            // The hold status is written straight into STATUS, using the same statement as the
            // status-only update.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_UPDATE_STATUS, whLoginID), DAHelper.Param("STATUS", holdStatus), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("LPN_ID", lpnID));
        }

        public DataSet GetAllLpn(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY L.LPN_ID");
        }

        public LpnInfo GetLpnByID(DataBase dataBase, DbTransaction tran, string lpnID, string whLoginID)
        {
            return DAHelper.First<LpnInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE L.LPN_ID = @LPN_ID", DAHelper.Param("LPN_ID", lpnID)));
        }

        public LpnInfo GetLpnByID(string id, string whLoginID)
        {
            return GetLpnByID(null, null, id, whLoginID);
        }

        public DataSet GetLpnByQueryList(List<string> searchList, LpnQueryEntity lpnQuery, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_QUERY, whLoginID) + DAHelper.Where(searchList), lpnQuery, "L.LPN_ID"));
        }

        public string GetMaxLpnByDocID(string docID, string docType, string whLoginID)
        {
            // MAX over no rows gives NULL. A null result becomes "" through ??, and
            // DBNull.ToString() also gives "".
            return (DAHelper.Scalar(null, null, string.Format(SQL_MAX_BY_DOC, whLoginID), DAHelper.Param("DOC_ID", docID), DAHelper.Param("DOC_TYPE", docType)) ?? string.Empty).ToString();
        }

        /// <summary>
        /// The highest LPN that starts with lpnID and has the given length, or "".
        /// </summary>
        public string GetMaxLpnByLpnID(string lpnID, string length, string whLoginID)
        {
            // MAX compares text. Digits of equal length sort the same as numbers, so "AB0009" <
            // "AB0010", which is why the length is fixed.
            string sql = string.Format("SELECT MAX(LPN_ID) FROM {0}LPN WHERE LPN_ID LIKE @LPN_ID || '%' AND LENGTH(LPN_ID) = @LEN", whLoginID);
            // int.Parse throws when length is not a whole number.
            return (DAHelper.Scalar(null, null, sql, DAHelper.Param("LPN_ID", lpnID), DAHelper.Param("LEN", int.Parse(length))) ?? string.Empty).ToString();
        }

        /// <summary>
        /// The four-digit tail (characters 10 to 13) of the document's highest LPN, or "0".
        /// </summary>
        public string GetNextLpnByDocID(string docID, string docType, string whLoginID)
        {
            string max = GetMaxLpnByDocID(docID, docType, whLoginID);
            // Substring(9, 4) is characters 10 to 13, after the 4-character YYMM and the 5-digit
            // serial. An ID shorter than 13 characters, including "", gives "0".
            return max.Length >= 13 ? max.Substring(9, 4) : "0";
        }

        public int InsertLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, lpnInfo));
        }

        /// <summary>
        /// Writes only the quantity (LpnUpdateType.Qty) or only the status (LpnUpdateType.Status).
        /// </summary>
        public int UpdateLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string updateType, string whLoginID)
        {
            // Any updateType other than LpnUpdateType.Status runs the quantity update.
            string sql = string.Format(updateType == LpnUpdateType.Status ? SQL_UPDATE_STATUS : SQL_UPDATE_QTY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, lpnInfo));
        }

        public int UpdateLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string whLoginID)
        {
            // Overwrites every COLS column except CREATED_BY from lpnInfo, matched by LPN_ID, and
            // stamps UPDATED_DATE.
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, lpnInfo));
        }
    }
}
