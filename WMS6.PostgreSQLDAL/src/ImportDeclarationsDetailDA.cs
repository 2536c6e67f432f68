/*
 * Reads and writes the lines of an import declaration in IMPORT_DECLARATIONS_DETAIL, keyed by
 * DECLARATIONS_ID and LINE_ID. Each line is tied to a receipt line through RECEIPT_ID and
 * RECEIPT_LINE_ID. Besides plain line lists, the class can sum a declaration's lines per owner and
 * SKU. It can return one owner and SKU's lines in a caller-supplied order that may sort on joined
 * RECEIPT_DETAIL columns, and list every declared line of one receipt line. Updates cover a whole
 * line, only quantity and price, or the status of all lines at once.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 进口报关单明细 (IMPORT_DECLARATIONS_DETAIL): one receipt line declared. The rotation rule orders the
    /// lines by the lot attributes of their receipt line (alias IT, RECEIPT_DETAIL).
    /// </summary>
    public class ImportDeclarationsDetailDA : IImportDeclarationsDetailDA
    {
        private const string SQL_SELECT = "SELECT IDD.* FROM {0}IMPORT_DECLARATIONS_DETAIL IDD";
        /// <summary>
        /// Both dates are stamped with LOCALTIMESTAMP. Every other column, STATUS included, is
        /// written from the entity as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}IMPORT_DECLARATIONS_DETAIL (ALT_SKU_ID, CASE_ID, CREATED_BY, CREATED_DATE, CUBE, DECLARATIONS_ID, DIFFERENCES_QTY, EXTENDED_PRICE, GROSS_WGT, ITEM_NO_DESCR, ITEM_NO_ID, LINE_ID, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, OWNER_ID, PACK_ID, QTY, RECEIPT_ID, RECEIPT_LINE_ID, RECEIVED_QTY, REMARK, SKU_DESCR, SKU_ID, STATUS, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_ID, UPDATED_BY, UPDATED_DATE) VALUES (@ALT_SKU_ID, @CASE_ID, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @DECLARATIONS_ID, @DIFFERENCES_QTY, @EXTENDED_PRICE, @GROSS_WGT, @ITEM_NO_DESCR, @ITEM_NO_ID, @LINE_ID, @NET_WGT, @OTHER_UNIT1, @OTHER_UNIT2, @OWNER_ID, @PACK_ID, @QTY, @RECEIPT_ID, @RECEIPT_LINE_ID, @RECEIVED_QTY, @REMARK, @SKU_DESCR, @SKU_ID, @STATUS, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UNIT_PRICE, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Rewrites every non-key column of one line, null values included. DECLARATIONS_ID and
        /// LINE_ID only locate the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}IMPORT_DECLARATIONS_DETAIL SET ALT_SKU_ID = @ALT_SKU_ID, CASE_ID = @CASE_ID, CUBE = @CUBE, DIFFERENCES_QTY = @DIFFERENCES_QTY, EXTENDED_PRICE = @EXTENDED_PRICE, GROSS_WGT = @GROSS_WGT, ITEM_NO_DESCR = @ITEM_NO_DESCR, ITEM_NO_ID = @ITEM_NO_ID, NET_WGT = @NET_WGT, OTHER_UNIT1 = @OTHER_UNIT1, OTHER_UNIT2 = @OTHER_UNIT2, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, QTY = @QTY, RECEIPT_ID = @RECEIPT_ID, RECEIPT_LINE_ID = @RECEIPT_LINE_ID, RECEIVED_QTY = @RECEIVED_QTY, REMARK = @REMARK, SKU_DESCR = @SKU_DESCR, SKU_ID = @SKU_ID, STATUS = @STATUS, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UNIT_PRICE = @UNIT_PRICE, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Descriptive text and STATUS take their MAX, and LINE_ID takes the group's smallest line
        /// number, which also orders the groups. UDF1 and UDF2 are text: empty or null becomes '0',
        /// each value is cast to NUMERIC, summed and cast back. Example: UDF1 values "2", "" and
        /// "3.5" give "5.5". A UDF1 or UDF2 that is not a number makes the cast, and so the whole
        /// query, fail.
        /// </summary>
        private const string SQL_GROUP_BY = "SELECT IDD.DECLARATIONS_ID, MIN(IDD.LINE_ID) AS LINE_ID, IDD.OWNER_ID, IDD.SKU_ID, MAX(IDD.SKU_DESCR) AS SKU_DESCR, MAX(IDD.ALT_SKU_ID) AS ALT_SKU_ID, MAX(IDD.ITEM_NO_ID) AS ITEM_NO_ID,"
            + " MAX(IDD.ITEM_NO_DESCR) AS ITEM_NO_DESCR, MAX(IDD.PACK_ID) AS PACK_ID, MAX(IDD.UOM_ID) AS UOM_ID, MAX(IDD.STATUS) AS STATUS, MAX(IDD.UNIT_PRICE) AS UNIT_PRICE, SUM(IDD.QTY) AS QTY,"
            + " SUM(IDD.RECEIVED_QTY) AS RECEIVED_QTY, SUM(IDD.DIFFERENCES_QTY) AS DIFFERENCES_QTY, SUM(IDD.GROSS_WGT) AS GROSS_WGT, SUM(IDD.NET_WGT) AS NET_WGT, SUM(IDD.CUBE) AS CUBE,"
            + " SUM(IDD.EXTENDED_PRICE) AS EXTENDED_PRICE, SUM(IDD.OTHER_UNIT1) AS OTHER_UNIT1, SUM(IDD.OTHER_UNIT2) AS OTHER_UNIT2,"
            + " CAST(SUM(CAST(COALESCE(NULLIF(IDD.UDF1, ''), '0') AS NUMERIC)) AS VARCHAR) AS UDF1, CAST(SUM(CAST(COALESCE(NULLIF(IDD.UDF2, ''), '0') AS NUMERIC)) AS VARCHAR) AS UDF2"
            + " FROM {0}IMPORT_DECLARATIONS_DETAIL IDD WHERE IDD.DECLARATIONS_ID = @DECLARATIONS_ID GROUP BY IDD.DECLARATIONS_ID, IDD.OWNER_ID, IDD.SKU_ID ORDER BY MIN(IDD.LINE_ID)";
        /// <summary>
        /// The LEFT JOIN keeps declaration lines that have no matching receipt line, with NULL in
        /// every IT column; under PostgreSQL's default ascending order those NULLs sort last. The
        /// SQL ends after the WHERE so the caller's ORDER BY can be appended.
        /// </summary>
        private const string SQL_BY_ROTATION = "SELECT IDD.* FROM {0}IMPORT_DECLARATIONS_DETAIL IDD LEFT JOIN {0}RECEIPT_DETAIL IT ON IT.RECEIPT_ID = IDD.RECEIPT_ID AND IT.RECEIPT_LINE_ID = IDD.RECEIPT_LINE_ID"
            + " WHERE IDD.DECLARATIONS_ID = @DECLARATIONS_ID AND IDD.OWNER_ID = @OWNER_ID AND IDD.SKU_ID = @SKU_ID";

        public int DeleteImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Removes all lines of each listed declaration, not chosen lines. InList adds one
            // parameter per ID to ps.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}IMPORT_DECLARATIONS_DETAIL WHERE DECLARATIONS_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, string declarationsID, string skuID, string whLoginID)
        {
            // Lines of one SKU across all owners of the declaration, in line order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IDD.DECLARATIONS_ID = @DECLARATIONS_ID AND IDD.SKU_ID = @SKU_ID ORDER BY IDD.LINE_ID";
            return DAHelper.ToList<ImportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("SKU_ID", skuID)));
        }

        public List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IDD.DECLARATIONS_ID = @DECLARATIONS_ID ORDER BY IDD.LINE_ID";
            // Every line of one declaration in line order, within the caller's transaction.
            return DAHelper.ToList<ImportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID)));
        }

        /// <summary>
        /// One line per owner and SKU with the quantities, weights, prices and UDF1/UDF2 summed.
        /// </summary>
        public List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailGroupBy(string id, string whLoginID)
        {
            // Runs without a caller database or transaction.
            return DAHelper.ToList<ImportDeclarationsDetailInfo>(DAHelper.Query(string.Format(SQL_GROUP_BY, whLoginID), DAHelper.Param("DECLARATIONS_ID", id)));
        }

        /// <summary>
        /// The declaration's lines of the SKU in the order of the rotation rule (" ORDER BY IT.x ...", or "" for line order).
        /// </summary>
        public List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailInfoByRotationRule(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string rotationRule, string whLoginID)
        {
            // rotationRule is appended verbatim, so it must begin with " ORDER BY", and
            // IDD.LINE_ID is added as the final tie-breaker. Example: " ORDER BY IT.X" becomes "
            // ORDER BY IT.X, IDD.LINE_ID".
            string sql = string.Format(SQL_BY_ROTATION, whLoginID) + (string.IsNullOrEmpty(rotationRule) ? " ORDER BY IDD.LINE_ID" : rotationRule + ", IDD.LINE_ID");
            // Only DeclarationsID, OwnerID and SkuID of the passed line are read.
            return DAHelper.ToList<ImportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", importDeclarationsDetailInfo.DeclarationsID),
                DAHelper.Param("OWNER_ID", importDeclarationsDetailInfo.OwnerID), DAHelper.Param("SKU_ID", importDeclarationsDetailInfo.SkuID)));
        }

        /// <summary>
        /// Every declared line of the receipt line, over all declarations.
        /// </summary>
        public List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID)
        {
            // Results are sorted by declaration, then line, across all declarations that cite this
            // receipt line.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IDD.RECEIPT_ID = @RECEIPT_ID AND IDD.RECEIPT_LINE_ID = @RECEIPT_LINE_ID ORDER BY IDD.DECLARATIONS_ID, IDD.LINE_ID";
            // receiptLineID is parsed with int.Parse and bound as an int. A null string throws
            // ArgumentNullException, and text such as "A1" throws FormatException before any SQL
            // runs.
            return DAHelper.ToList<ImportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("RECEIPT_ID", receiptID), DAHelper.Param("RECEIPT_LINE_ID", int.Parse(receiptLineID))));
        }

        public void InsertImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, importDeclarationsDetailInfo));
        }

        public void UpdateImportDeclarationsDetailByDeclarationsID(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string userID, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // userID is passed to Bind as an extra UPDATED_BY parameter alongside the entity's
            // values.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, importDeclarationsDetailInfo, DAHelper.Param("UPDATED_BY", userID)));
        }

        public void UpdateImportDeclarationsDetailQtyByDeclarationsID(DataBase dataBase, DbTransaction tran, string declarationsID, string lineID, decimal qty, decimal extendedPrice, string userID, string whLoginID)
        {
            // Changes only QTY and EXTENDED_PRICE of one line. The caller supplies both values;
            // nothing is recomputed from UNIT_PRICE.
            string sql = string.Format("UPDATE {0}IMPORT_DECLARATIONS_DETAIL SET QTY = @QTY, EXTENDED_PRICE = @EXTENDED_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID AND LINE_ID = @LINE_ID", whLoginID);
            // lineID goes through int.Parse, so it must be a whole-number string, or an exception
            // is thrown before the update.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("QTY", qty), DAHelper.Param("EXTENDED_PRICE", extendedPrice), DAHelper.Param("UPDATED_BY", userID),
                DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        public void UpdateImportDeclarationsDetailStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID)
        {
            // Sets the same status on every line of the declaration. The header's STATUS is
            // changed separately through ImportDeclarationsDA.
            string sql = string.Format("UPDATE {0}IMPORT_DECLARATIONS_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }
    }
}
