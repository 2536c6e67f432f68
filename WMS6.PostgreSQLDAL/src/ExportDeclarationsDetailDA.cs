/*
 * Reads and writes the lines of export declarations in a prefixed EXPORT_DECLARATIONS_DETAIL
 * table, keyed by DECLARATIONS_ID plus LINE_ID. Reads return typed lists through DAHelper.ToList:
 * by declaration, by declaration and SKU, by order line, summed per owner and SKU, or sorted by a
 * rotation rule the caller gives. Writes can replace a whole line, change only its quantity and
 * extended price, or set the status of every line of a declaration. Each method works on one
 * whLoginID prefix.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 出口报关单明细 (EXPORT_DECLARATIONS_DETAIL): one order line declared. The rotation rule orders the
    /// lines by the lot attributes of their order line (alias IT, ORDER_DETAIL).
    /// </summary>
    public class ExportDeclarationsDetailDA : IExportDeclarationsDetailDA
    {
        private const string SQL_SELECT = "SELECT EDD.* FROM {0}EXPORT_DECLARATIONS_DETAIL EDD";
        /// <summary>
        /// Both dates come from the database clock. STATUS is written as given, with no default.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}EXPORT_DECLARATIONS_DETAIL (ALT_SKU_ID, CASE_ID, CREATED_BY, CREATED_DATE, CUBE, DECLARATIONS_ID, DIFFERENCES_QTY, EXTENDED_PRICE, GROSS_WGT, ITEM_NO_DESCR, ITEM_NO_ID, LINE_ID, NET_WGT, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, QTY, REMARK, SHIPPED_QTY, SKU_DESCR, SKU_ID, STATUS, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UNIT_PRICE, UOM_ID, UPDATED_BY, UPDATED_DATE) VALUES (@ALT_SKU_ID, @CASE_ID, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @DECLARATIONS_ID, @DIFFERENCES_QTY, @EXTENDED_PRICE, @GROSS_WGT, @ITEM_NO_DESCR, @ITEM_NO_ID, @LINE_ID, @NET_WGT, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @QTY, @REMARK, @SHIPPED_QTY, @SKU_DESCR, @SKU_ID, @STATUS, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UNIT_PRICE, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// The line is matched on DECLARATIONS_ID and LINE_ID, and neither of them is changed.
        /// CREATED_BY and CREATED_DATE also stay as they were.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}EXPORT_DECLARATIONS_DETAIL SET ALT_SKU_ID = @ALT_SKU_ID, CASE_ID = @CASE_ID, CUBE = @CUBE, DIFFERENCES_QTY = @DIFFERENCES_QTY, EXTENDED_PRICE = @EXTENDED_PRICE, GROSS_WGT = @GROSS_WGT, ITEM_NO_DESCR = @ITEM_NO_DESCR, ITEM_NO_ID = @ITEM_NO_ID, NET_WGT = @NET_WGT, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, QTY = @QTY, REMARK = @REMARK, SHIPPED_QTY = @SHIPPED_QTY, SKU_DESCR = @SKU_DESCR, SKU_ID = @SKU_ID, STATUS = @STATUS, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UNIT_PRICE = @UNIT_PRICE, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Groups the declaration's lines by owner and SKU. LINE_ID is the group's lowest line,
        /// text fields such as SKU_DESCR and STATUS take their largest value, and UNIT_PRICE takes
        /// the highest price. UDF1 and UDF2 are text, and blanks and nulls count as 0 before the
        /// numeric sum, so '2.5', '', NULL and '1' give '3.5'. A value that is not a number makes
        /// the whole query fail.
        /// </summary>
        private const string SQL_GROUP_BY = "SELECT EDD.DECLARATIONS_ID, MIN(EDD.LINE_ID) AS LINE_ID, EDD.OWNER_ID, EDD.SKU_ID, MAX(EDD.SKU_DESCR) AS SKU_DESCR, MAX(EDD.ALT_SKU_ID) AS ALT_SKU_ID, MAX(EDD.ITEM_NO_ID) AS ITEM_NO_ID,"
            + " MAX(EDD.ITEM_NO_DESCR) AS ITEM_NO_DESCR, MAX(EDD.PACK_ID) AS PACK_ID, MAX(EDD.UOM_ID) AS UOM_ID, MAX(EDD.STATUS) AS STATUS, MAX(EDD.UNIT_PRICE) AS UNIT_PRICE, SUM(EDD.QTY) AS QTY,"
            + " SUM(EDD.SHIPPED_QTY) AS SHIPPED_QTY, SUM(EDD.DIFFERENCES_QTY) AS DIFFERENCES_QTY, SUM(EDD.GROSS_WGT) AS GROSS_WGT, SUM(EDD.NET_WGT) AS NET_WGT, SUM(EDD.CUBE) AS CUBE,"
            + " SUM(EDD.EXTENDED_PRICE) AS EXTENDED_PRICE,"
            + " CAST(SUM(CAST(COALESCE(NULLIF(EDD.UDF1, ''), '0') AS NUMERIC)) AS VARCHAR) AS UDF1, CAST(SUM(CAST(COALESCE(NULLIF(EDD.UDF2, ''), '0') AS NUMERIC)) AS VARCHAR) AS UDF2"
            + " FROM {0}EXPORT_DECLARATIONS_DETAIL EDD WHERE EDD.DECLARATIONS_ID = @DECLARATIONS_ID GROUP BY EDD.DECLARATIONS_ID, EDD.OWNER_ID, EDD.SKU_ID ORDER BY MIN(EDD.LINE_ID)";
        /// <summary>
        /// The LEFT JOIN keeps lines that have no matching order line, and their IT columns are
        /// null. The template has no ORDER BY, because the caller's rule supplies it.
        /// </summary>
        private const string SQL_BY_ROTATION = "SELECT EDD.* FROM {0}EXPORT_DECLARATIONS_DETAIL EDD LEFT JOIN {0}ORDER_DETAIL IT ON IT.ORDER_ID = EDD.ORDER_ID AND IT.LINE_ID = EDD.ORDER_LINE_ID"
            + " WHERE EDD.DECLARATIONS_ID = @DECLARATIONS_ID AND EDD.OWNER_ID = @OWNER_ID AND EDD.SKU_ID = @SKU_ID";

        public int DeleteExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // IDS are declaration IDs, so every line of each listed declaration is removed.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}EXPORT_DECLARATIONS_DETAIL WHERE DECLARATIONS_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, string declarationsID, string skuID, string whLoginID)
        {
            // The owner is not filtered, so lines of the same SKU from different owners come back
            // together, in line order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE EDD.DECLARATIONS_ID = @DECLARATIONS_ID AND EDD.SKU_ID = @SKU_ID ORDER BY EDD.LINE_ID";
            return DAHelper.ToList<ExportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("SKU_ID", skuID)));
        }

        public List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE EDD.DECLARATIONS_ID = @DECLARATIONS_ID ORDER BY EDD.LINE_ID";
            return DAHelper.ToList<ExportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID)));
        }

        /// <summary>
        /// One line per owner and SKU with the quantities, weights, prices and UDF1/UDF2 summed.
        /// </summary>
        public List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailGroupBy(string id, string whLoginID)
        {
            // Takes no transaction and works on one declaration. Groups come back in the order of
            // their first line.
            return DAHelper.ToList<ExportDeclarationsDetailInfo>(DAHelper.Query(string.Format(SQL_GROUP_BY, whLoginID), DAHelper.Param("DECLARATIONS_ID", id)));
        }

        /// <summary>
        /// The declaration's lines of the SKU in the order of the rotation rule (" ORDER BY IT.x ...", or "" for line order).
        /// </summary>
        public List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailInfoByRotationRule(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string rotationRule, string whLoginID)
        {
            // The rule is appended to the SQL text as it is, so it must begin with ' ORDER BY',
            // and LINE_ID is added as the last key. For example, ' ORDER BY IT.x DESC' ends the
            // query with ' ORDER BY IT.x DESC, EDD.LINE_ID'.
            string sql = string.Format(SQL_BY_ROTATION, whLoginID) + (string.IsNullOrEmpty(rotationRule) ? " ORDER BY EDD.LINE_ID" : rotationRule + ", EDD.LINE_ID");
            // Only the declaration, owner and SKU of the given line are used, and its other
            // members are ignored.
            return DAHelper.ToList<ExportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", exportDeclarationsDetailInfo.DeclarationsID),
                DAHelper.Param("OWNER_ID", exportDeclarationsDetailInfo.OwnerID), DAHelper.Param("SKU_ID", exportDeclarationsDetailInfo.SkuID)));
        }

        /// <summary>
        /// Every declared line of the order line, over all declarations.
        /// </summary>
        public List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailOrderIDLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE EDD.ORDER_ID = @ORDER_ID AND EDD.ORDER_LINE_ID = @ORDER_LINE_ID ORDER BY EDD.DECLARATIONS_ID, EDD.LINE_ID";
            // orderLineID is parsed to int for ORDER_LINE_ID before any query runs. A non-numeric
            // value throws FormatException, and null throws ArgumentNullException.
            return DAHelper.ToList<ExportDeclarationsDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("ORDER_LINE_ID", int.Parse(orderLineID))));
        }

        public void InsertExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, exportDeclarationsDetailInfo));
        }

        public void UpdateExportDeclarationsDetailByDeclarationsID(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string userID, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // userID goes in as an extra UPDATED_BY parameter next to the parameters bound from
            // the entity. Only the one line matched by both DECLARATIONS_ID and LINE_ID changes.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, exportDeclarationsDetailInfo, DAHelper.Param("UPDATED_BY", userID)));
        }

        public void UpdateExportDeclarationsDetailQtyByDeclarationsID(DataBase dataBase, DbTransaction tran, string declarationsID, string lineID, decimal qty, decimal extendedPrice, string userID, string whLoginID)
        {
            // EXTENDED_PRICE is stored as passed and not recomputed from QTY and UNIT_PRICE, so
            // the caller supplies both values.
            string sql = string.Format("UPDATE {0}EXPORT_DECLARATIONS_DETAIL SET QTY = @QTY, EXTENDED_PRICE = @EXTENDED_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID AND LINE_ID = @LINE_ID", whLoginID);
            // lineID is parsed to int the same way, so it throws on non-numeric or null input.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("QTY", qty), DAHelper.Param("EXTENDED_PRICE", extendedPrice), DAHelper.Param("UPDATED_BY", userID),
                DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        public void UpdateExportDeclarationsDetailStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID)
        {
            // Sets the status on every line of the declaration in one statement, and the count is
            // not returned.
            string sql = string.Format("UPDATE {0}EXPORT_DECLARATIONS_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }
    }
}
