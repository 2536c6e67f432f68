/*
 * Runs the customer-specific reports, each a fixed SQL template whose {0} is the warehouse prefix,
 * and passes each template to ReportQuery.Run together with the caller's filter list, query entity
 * and default ordering. The in/out stock and sales reports also pass a date period built from the
 * entity. After the serial number report is read, UpdateVELRERASerialNoInOutReportFlag marks the
 * INV_TRANS rows it returned, using the TRANS_ID and OT_TRANS_ID values from that report.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 客户定制报表: reports made for single customers, on the aliases their conditions name (see ReportQuery).
    /// The serial number report marks the transactions it has handed out in INV_TRANS.REPORT_FLAG.
    /// </summary>
    public class CustomizeReportDA : ICustomizeReportDA
    {
        /// <summary>
        /// Adds up the positive stock per owner, SKU and lot together with the lot attributes; the
        /// left joins keep stock that has no SKU, class or attribute row, with those columns null.
        /// The grouping is wrapped in a derived table aliased LA, so whatever comes in at {1} can
        /// use output names such as QTY and SKU_DESCR.
        /// </summary>
        private static readonly string SQL_DAILY_INVENTORY = "SELECT * FROM (SELECT I.OWNER_ID, I.SKU_ID, S.DESCR AS SKU_DESCR, S.SKU_GROUP, S.SKU_CLASS_ID, SC.DESCR AS SKU_CLASS_NAME, I.LOT, "
            + ReportQuery.Lots("A") + ", SUM(I.QTY) AS QTY FROM {0}INV_LOT_LOC_LPN I LEFT JOIN {0}SKU S ON S.OWNER_ID = I.OWNER_ID AND S.SKU_ID = I.SKU_ID"
            + " LEFT JOIN {0}SKU_CLASS SC ON SC.OWNER_ID = S.OWNER_ID AND SC.SKU_CLASS_ID = S.SKU_CLASS_ID LEFT JOIN {0}LOT_ATTRIBUTE A ON A.LOT = I.LOT WHERE I.QTY > 0"
            + " GROUP BY I.OWNER_ID, I.SKU_ID, S.DESCR, S.SKU_GROUP, S.SKU_CLASS_ID, SC.DESCR, I.LOT, " + ReportQuery.Lots("A") + ") LA{1}";

        private static readonly string SQL_IN_OUT_STOCK = "SELECT * FROM (SELECT IT.OWNER_ID, IT.SKU_ID, S.DESCR, S.SKU_CLASS_ID, S.SKU_GROUP, " + ReportQuery.IN_OUT_SUMS
            + " FROM {0}INV_TRANS IT LEFT JOIN {0}SKU S ON S.OWNER_ID = IT.OWNER_ID AND S.SKU_ID = IT.SKU_ID WHERE IT.TRANS_DATE <= @END_DATE"
            + " GROUP BY IT.OWNER_ID, IT.SKU_ID, S.DESCR, S.SKU_CLASS_ID, S.SKU_GROUP) A{1}";

        /// <summary>Each received lot: when it came in, when and on which order (UDF10) it went out, and the days between.</summary>
        private const string SQL_PERFORMANCE = "SELECT R.RECEIPT_ID, R.VENDOR_ID, R.VENDOR_NAME, R.VENDOR_CITY, R.CREATED_DATE, RD.RECEIPT_LINE_ID, RD.SKU_ID, RD.RECEIVED_QTY, RD.TO_LOT AS LOT, L.EXTERNAL_LOT, L2.LOT_ATTR01, "
            + "M.MOVEMENT_DATE, M.UDF10, M.QTY AS SHIPPED_QTY, CAST(M.MOVEMENT_DATE AS DATE) - CAST(R.CREATED_DATE AS DATE) AS DAYS FROM {0}RECEIPT R JOIN {0}RECEIPT_DETAIL RD ON RD.RECEIPT_ID = R.RECEIPT_ID"
            + " LEFT JOIN {0}LOT_ATTRIBUTE L ON L.LOT = RD.TO_LOT LEFT JOIN (SELECT OT.LOT, OT.TRANS_DATE AS MOVEMENT_DATE, PD.ORDER_ID AS UDF10, -OT.QTY AS QTY FROM {0}INV_TRANS OT LEFT JOIN {0}PICK_DETAIL PD ON PD.PICK_DETAIL_ID = OT.DOC_ID WHERE OT.TRANS_TYPE = 'OT') M ON M.LOT = RD.TO_LOT"
            + " LEFT JOIN {0}LOT_ATTRIBUTE L2 ON L2.LOT = M.LOT{1}";

        /// <summary>
        /// COALESCE makes a line with no unit price add 0, so AMOUNT is 0 rather than null for a
        /// SKU whose lines all lack a price. COUNT(DISTINCT) counts an order once even when it has
        /// several lines for the SKU.
        /// </summary>
        private const string SQL_SALE = "SELECT * FROM (SELECT OD.OWNER_ID, OD.SKU_ID, S.DESCR, S.SKU_CLASS_ID, COUNT(DISTINCT O.ORDER_ID) AS ORDER_COUNT, SUM(OD.SHIPPED_QTY) AS QTY, "
            + "SUM(OD.SHIPPED_QTY * COALESCE(OD.UNIT_PRICE, 0)) AS AMOUNT FROM {0}ORDER_DETAIL OD JOIN {0}ORDERS O ON O.ORDER_ID = OD.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID"
            + " WHERE OD.SHIPPED_QTY > 0 AND O.ACTUAL_SHIP_DATE >= @START_DATE AND O.ACTUAL_SHIP_DATE <= @END_DATE GROUP BY OD.OWNER_ID, OD.SKU_ID, S.DESCR, S.SKU_CLASS_ID) A{1}";

        /// <summary>Each received serial (LOT_ATTR01) with the receipt that brought it and the order that took it out.</summary>
        private const string SQL_SERIAL = "SELECT IT.TRANS_ID, IT.OWNER_ID, IT.SKU_ID, IT.LOT, IT.LOT_ATTR01 AS SERIAL_NO, IT.QTY, IT.REPORT_FLAG, R.RECEIPT_ID, R.EXTERNAL_RECEIPT_ID, R.VENDOR_ID, R.RECEIPT_DATE, "
            + "OT.TRANS_ID AS OT_TRANS_ID, OT.REPORT_FLAG AS OT_REPORT_FLAG, O.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.ACTUAL_SHIP_DATE FROM {0}INV_TRANS IT JOIN {0}RECEIPT R ON R.RECEIPT_ID = IT.DOC_ID"
            + " LEFT JOIN {0}INV_TRANS OT ON OT.TRANS_TYPE = 'OT' AND OT.LOT = IT.LOT LEFT JOIN {0}PICK_DETAIL PD ON PD.PICK_DETAIL_ID = OT.DOC_ID LEFT JOIN {0}ORDERS O ON O.ORDER_ID = PD.ORDER_ID WHERE IT.TRANS_TYPE = 'IN'{2}";

        public DataSet GetPELVAVIODailyInventoryRptDataSet(List<string> filterList, InventoryQueryEntity inventoryQueryEntity, PubParasInfo pubParasInfo, string whLoginID)
        {
            return ReportQuery.Run(SQL_DAILY_INVENTORY, filterList, inventoryQueryEntity, whLoginID, "OWNER_ID, SKU_ID, LOT");
        }

        public DataSet GetPELVAVIOInOutStockInvRptDataSet(List<string> filterList, PELVAVIOInOutStockInvRptQueryEntity pELVAVIOInOutStockInvRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID)
        {
            return ReportQuery.Run(SQL_IN_OUT_STOCK, filterList, pELVAVIOInOutStockInvRptQueryEntity, whLoginID, "A.OWNER_ID, A.SKU_ID",
                ReportQuery.Period(pELVAVIOInOutStockInvRptQueryEntity.START_DATETIME, pELVAVIOInOutStockInvRptQueryEntity.END_DATETIME));
        }

        public DataSet GetTELROLIAPerformanceReportByDataSet(List<string> filterList, TELROLIAPerformanceReportQueryEntity tELROLIAPerformanceReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID)
        {
            return ReportQuery.Run(SQL_PERFORMANCE, filterList, tELROLIAPerformanceReportQueryEntity, whLoginID, "R.RECEIPT_ID, RD.RECEIPT_LINE_ID");
        }

        public DataSet GetLPSaleReport(List<string> filterList, LPSaleReportQueryEntity lPSaleReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID)
        {
            // Sorted by shipped quantity, largest first, with SKU_ID breaking ties.
            return ReportQuery.Run(SQL_SALE, filterList, lPSaleReportQueryEntity, whLoginID, "A.QTY DESC, A.SKU_ID",
                ReportQuery.Period(lPSaleReportQueryEntity.BEGIN_DATE, lPSaleReportQueryEntity.END_DATE));
        }

        public DataSet GetVELRERASerialNoInOutReport(List<string> filterList, VELRERASerialNoInOutReportQueryEntity vELRERASerialNoInOutReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID)
        {
            return ReportQuery.Run(SQL_SERIAL, filterList, vELRERASerialNoInOutReportQueryEntity, whLoginID, "R.RECEIPT_DATE, IT.TRANS_ID");
        }

        /// <summary>
        /// Marks the receipt (transIDs) and shipment (otTransIDs) transactions as reported; returns how many were marked.
        /// </summary>
        public string UpdateVELRERASerialNoInOutReportFlag(List<string> transIDs, List<string> otTransIDs, PubParasInfo pubParasInfo, string whLoginID)
        {
            // A null list counts as empty; an ID given in both lists is listed twice in IN but its
            // row is updated only once.
            List<string> ids = new List<string>(transIDs ?? new List<string>());
            ids.AddRange(otTransIDs ?? new List<string>());
            if (ids.Count == 0)
            {
                // With no IDs the database is not touched, since an empty IN list would not be
                // valid SQL.
                return "0";
            }
            // USER_ID is added first, and InList then adds one parameter per ID to the same list,
            // so the array passed to Execute holds all of them; a null pubParasInfo stores a null
            // UPDATED_BY.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("USER_ID", pubParasInfo == null ? null : pubParasInfo.UserID) };
            string sql = string.Format("UPDATE {0}INV_TRANS SET REPORT_FLAG = 'Y', UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANS_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            // Returns the number of rows updated as text: two receipt IDs and one shipment ID give
            // "3" when all three exist.
            return DAHelper.Execute(null, null, sql, ps.ToArray()).ToString();
        }
    }
}
