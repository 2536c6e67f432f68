/*
 * Loads the rows behind each printed warehouse document, one flat DataSet per report. Each query
 * is a template: {0} takes the warehouse prefix and, where present, {1} takes an optional LEFT
 * JOIN to SKU on a given alias. Doc fills both and runs the query with @ID for a single key or
 * @IDS for a list. Ids turns list text or a List into a text array, which the SQL matches with ANY
 * and, for optional filters, tests with CARDINALITY. Several public methods share one template and
 * differ only in their parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 打印单据: the data of each printed document, a header's columns repeated on each of its lines, in the
    /// warehouse of printReportsInfo.WhLoignID. A list of IDs comes as one text (A,B or 'A','B').
    /// </summary>
    public class PrintReportDA : IPrintReportDA
    {
        #region Document SQL
        /// <summary>
        /// {0} is the prefix and {1} is the alias whose OWNER_ID and SKU_ID are matched; for
        /// example, alias RD yields S.OWNER_ID = RD.OWNER_ID AND S.SKU_ID = RD.SKU_ID. The join is
        /// LEFT, so lines whose SKU is not found are kept with a null DESCR.
        /// </summary>
        private const string SKU_JOIN = " LEFT JOIN {0}SKU S ON S.OWNER_ID = {1}.OWNER_ID AND S.SKU_ID = {1}.SKU_ID";
        /// <summary>
        /// This value is computed at run time, so it is static readonly rather than const. Static
        /// initializers run in textual order, so it must stay declared above PICKS and
        /// SQL_LPN_LABEL, which splice it in next to a LOT_ATTRIBUTE join aliased LA.
        /// </summary>
        private static readonly string LOTS = ReportQuery.Lots("LA");

        /// <summary>
        /// {1} follows the joins, so the SKU join on PD comes before WHERE. The line REMARK is
        /// renamed LINE_REMARK to keep it apart from any REMARK among the header's P.* columns.
        /// </summary>
        private const string SQL_PURCHASE_ORDER = "SELECT P.*, PD.LINE_ID, PD.SKU_ID, S.DESCR, PD.UOM_ID, PD.PACK_ID, PD.ORDERED_QTY, PD.RECEIVED_QTY, PD.UNIT_PRICE, PD.TOTAL_PRICE, PD.REMARK AS LINE_REMARK"
            + " FROM {0}PURCHASE_ORDER P JOIN {0}PURCHASE_ORDER_DETAIL PD ON PD.PO_ID = P.PO_ID" + "{1} WHERE P.PO_ID = @ID ORDER BY PD.LINE_ID";

        /// <summary>
        /// There is no {1} here because the description comes from SOD.SKU_DESCR, so the caller
        /// passes no alias.
        /// </summary>
        private const string SQL_SALES_ORDER = "SELECT SO.*, SOD.LINE_ID, SOD.SKU_ID, SOD.SKU_DESCR, SOD.UOM_ID, SOD.ORIGINAL_QTY, SOD.SHIPPED_QTY, SOD.UNIT_PRICE, SOD.EXTENDED_PRICE"
            + " FROM {0}SALES_ORDER SO JOIN {0}SALES_ORDER_DETAIL SOD ON SOD.ORDER_ID = SO.ORDER_ID WHERE SO.ORDER_ID = @ID ORDER BY SOD.LINE_ID";

        /// <summary>
        /// The shared start of the receipt and QC queries. It ends right after the joins so each
        /// query can add {1} and its own WHERE.
        /// </summary>
        private const string RECEIPT_LINES = "SELECT R.RECEIPT_ID, R.EXTERNAL_RECEIPT_ID, R.RECEIPT_TYPE, R.RECEIPT_DATE, R.OWNER_ID, R.VENDOR_ID, R.VENDOR_NAME, R.PO_ID, R.STATUS, R.REMARK, "
            + "RD.RECEIPT_LINE_ID, RD.SKU_ID, S.DESCR, RD.UOM_ID, RD.PACK_ID, RD.EXPECTED_QTY, RD.RECEIVED_QTY, RD.TO_LOC, RD.TO_LPN_ID, RD.EXTERNAL_LOT, RD.PRODUCE_DATE, RD.EXPIRY_DATE, "
            + "RD.QC_STATUS, RD.QC_INSPECTED_QTY, RD.QC_REJECTED_QTY FROM {0}RECEIPT R JOIN {0}RECEIPT_DETAIL RD ON RD.RECEIPT_ID = R.RECEIPT_ID";

        private const string SQL_RECEIPT = RECEIPT_LINES + "{1} WHERE R.RECEIPT_ID = @ID ORDER BY RD.RECEIPT_LINE_ID";

        /// <summary>
        /// A line is kept when QC_REQUIRED is Y or 1, or when a QC_STATUS has already been
        /// recorded. Example: a line with QC_REQUIRED N and no status is left out.
        /// </summary>
        private const string SQL_QC = RECEIPT_LINES + "{1} WHERE R.RECEIPT_ID = @ID AND (RD.QC_REQUIRED IN ('Y', '1') OR RD.QC_STATUS IS NOT NULL) ORDER BY RD.RECEIPT_LINE_ID";

        /// <summary>
        /// TASK_TYPE = 'PA' sits in the ON clause, so a receipt line without a putaway task still
        /// appears once with null task columns. A line split into two tasks appears twice.
        /// </summary>
        private const string SQL_ALLOCATION = "SELECT RD.RECEIPT_ID, RD.RECEIPT_LINE_ID, RD.OWNER_ID, RD.SKU_ID, S.DESCR, RD.RECEIVED_QTY, TD.TASK_DETAIL_ID, TD.FROM_LOC, TD.TO_LOC, TD.TO_LPN_ID, TD.QTY, TD.STATUS"
            + " FROM {0}RECEIPT_DETAIL RD LEFT JOIN {0}TASK_DETAIL TD ON TD.DOC_ID = RD.RECEIPT_ID AND TD.DOC_LINE_ID = RD.RECEIPT_LINE_ID AND TD.TASK_TYPE = 'PA'" + "{1} WHERE RD.RECEIPT_ID = @ID ORDER BY RD.RECEIPT_LINE_ID";

        /// <summary>
        /// Lists the inbound inventory transactions (TRANS_TYPE IN) recorded against the receipt,
        /// earliest first within each line. The lot columns come from ReportQuery.Lots for the IT
        /// alias, with no LOT_ATTRIBUTE join.
        /// </summary>
        private static readonly string SQL_RECEIPT_HISTORY = "SELECT IT.DOC_ID AS RECEIPT_ID, IT.DOC_LINE_ID AS RECEIPT_LINE_ID, IT.TRANS_ID, IT.TRANS_DATE, IT.OWNER_ID, IT.SKU_ID, S.DESCR, IT.LOT, IT.TO_LOC, IT.TO_LPN_ID, IT.QTY, IT.UOM_ID, IT.CREATED_BY, "
            + ReportQuery.Lots("IT") + " FROM {0}INV_TRANS IT" + "{1} WHERE IT.TRANS_TYPE = 'IN' AND IT.DOC_ID = @ID ORDER BY IT.DOC_LINE_ID, IT.TRANS_DATE";

        /// <summary>
        /// The SKU join on OD is already written in, so the queries built on this template take a
        /// null alias. The inner join on ORDER_DETAIL leaves out orders that have no lines.
        /// </summary>
        private const string ORDER_LINES = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.OWNER_ID, O.TYPE, O.STATUS, O.ORDER_DATE, O.REQUESTED_SHIP_DATE, O.ACTUAL_SHIP_DATE, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, O.C_CITY, "
            + "O.C_CONTACT1, O.C_PHONE1, O.CARRIER_ID, O.CARRIER_NAME, O.REMARK, OD.LINE_ID, OD.SKU_ID, S.DESCR, OD.UOM_ID, OD.PACK_ID, OD.ORIGINAL_QTY, OD.ALLOCATED_QTY, OD.PICKED_QTY, OD.SHIPPED_QTY, OD.UNIT_PRICE"
            + " FROM {0}ORDERS O JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID";

        private const string SQL_OUTBOUND = ORDER_LINES + " WHERE O.ORDER_ID = @ID ORDER BY OD.LINE_ID";

        private const string SQL_BATCH_OUTBOUND = ORDER_LINES + " WHERE O.ORDER_ID = ANY(@IDS) OR O.ORDER_ID IN (SELECT ORDER_ID FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID) ORDER BY O.ORDER_ID, OD.LINE_ID";

        /// <summary>
        /// One row per pick detail, with its order header, the location's zone and the lot
        /// attributes. Every join except ORDERS is LEFT, so a pick with missing SKU, location or
        /// lot data is kept.
        /// </summary>
        private static readonly string PICKS = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, PD.PICK_DETAIL_ID, PD.ORDER_LINE_ID, PD.WAVE_ID, PD.OWNER_ID, PD.SKU_ID, S.DESCR, "
            + "PD.LOT, PD.LOC, L.ZONE_ID, PD.LPN_ID, PD.TO_LOC, PD.QTY, PD.UOM_ID, PD.STATUS, " + LOTS
            + " FROM {0}PICK_DETAIL PD JOIN {0}ORDERS O ON O.ORDER_ID = PD.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = PD.OWNER_ID AND S.SKU_ID = PD.SKU_ID"
            + " LEFT JOIN {0}LOCATION L ON L.LOC = PD.LOC LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = PD.LOT";

        /// <summary>
        /// Serves both a single order and a batch. Ids splits the text, so a single ID becomes a
        /// one-element array.
        /// </summary>
        private static readonly string SQL_PICK_LIST = PICKS + " WHERE PD.ORDER_ID = ANY(@IDS) ORDER BY PD.ORDER_ID, PD.LOC, PD.SKU_ID";

        /// <summary>
        /// Only picks whose STATUS is exactly Shipped are included.
        /// </summary>
        private static readonly string SQL_OUTBOUND_LIST = PICKS + " WHERE PD.ORDER_ID = @ID AND PD.STATUS = 'Shipped' ORDER BY PD.ORDER_LINE_ID, PD.LOC";

        private static readonly string SQL_SHIPPING_ORDER = PICKS + " WHERE PD.ORDER_ID = @ID AND (CARDINALITY(@IDS) = 0 OR PD.PICK_DETAIL_ID = ANY(@IDS)) ORDER BY PD.ORDER_LINE_ID, PD.LOC";

        /// <summary>What to take from each location: the picks summed by location, SKU and lot.</summary>
        private const string PICK_ADVICE = "SELECT PD.LOC, L.ZONE_ID, PD.OWNER_ID, PD.SKU_ID, S.DESCR, PD.LOT, PD.UOM_ID, SUM(PD.QTY) AS QTY, COUNT(DISTINCT PD.ORDER_ID) AS ORDER_COUNT"
            + " FROM {0}PICK_DETAIL PD LEFT JOIN {0}SKU S ON S.OWNER_ID = PD.OWNER_ID AND S.SKU_ID = PD.SKU_ID LEFT JOIN {0}LOCATION L ON L.LOC = PD.LOC WHERE ";
        /// <summary>
        /// PICK_ADVICE ends in WHERE, and each variant inserts its condition between it and this
        /// grouping. ORDER_COUNT is the number of distinct orders drawing on a row. Example: two
        /// orders each picking 5 of one SKU and lot at one location give one row with QTY 10 and
        /// ORDER_COUNT 2.
        /// </summary>
        private const string PICK_ADVICE_GROUP = " GROUP BY PD.LOC, L.ZONE_ID, PD.OWNER_ID, PD.SKU_ID, S.DESCR, PD.LOT, PD.UOM_ID ORDER BY PD.LOC, PD.SKU_ID";
        /// <summary>
        /// A pick belongs to the wave when it carries the wave ID or when its order is listed in
        /// WAVE_DETAIL for that wave. The parentheses keep this OR intact wherever it is inserted.
        /// </summary>
        private const string WAVE_ORDERS = "(PD.WAVE_ID = @WAVE_ID OR PD.ORDER_ID IN (SELECT ORDER_ID FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID))";

        /// <summary>
        /// The three pick advice queries differ only in how the picks are chosen: by wave, by a
        /// list of orders or by a list of pick details.
        /// </summary>
        private const string SQL_PICK_ADVICE_WAVE = PICK_ADVICE + WAVE_ORDERS + PICK_ADVICE_GROUP;
        private const string SQL_PICK_ADVICE_ORDERS = PICK_ADVICE + "PD.ORDER_ID = ANY(@IDS)" + PICK_ADVICE_GROUP;
        private const string SQL_PICK_ADVICE_PICKS = PICK_ADVICE + "PD.PICK_DETAIL_ID = ANY(@IDS)" + PICK_ADVICE_GROUP;

        /// <summary>How the picked goods of a wave are divided among its orders.</summary>
        private const string SQL_PICK_DIVIDE = "SELECT PD.SKU_ID, S.DESCR, PD.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, SUM(PD.QTY) AS QTY"
            + " FROM {0}PICK_DETAIL PD JOIN {0}ORDERS O ON O.ORDER_ID = PD.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = PD.OWNER_ID AND S.SKU_ID = PD.SKU_ID"
            + " WHERE PD.ORDER_ID = ANY(@IDS) OR " + WAVE_ORDERS + " GROUP BY PD.SKU_ID, S.DESCR, PD.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY ORDER BY PD.SKU_ID, PD.ORDER_ID";

        /// <summary>
        /// The DISTINCT subquery stops an order listed twice in WAVE_DETAIL from doubling its sums.
        /// An order that belongs to two of the requested waves gets one row for each wave.
        /// </summary>
        private const string SQL_WAVE_SHIPMENT = "SELECT WD.WAVE_ID, W.DESCR AS WAVE_DESCR, O.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.STATUS, SUM(OD.ORIGINAL_QTY) AS ORIGINAL_QTY, SUM(OD.SHIPPED_QTY) AS SHIPPED_QTY"
            + " FROM (SELECT DISTINCT WAVE_ID, ORDER_ID FROM {0}WAVE_DETAIL WHERE WAVE_ID = ANY(@IDS)) WD JOIN {0}WAVE W ON W.WAVE_ID = WD.WAVE_ID JOIN {0}ORDERS O ON O.ORDER_ID = WD.ORDER_ID"
            + " JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID GROUP BY WD.WAVE_ID, W.DESCR, O.ORDER_ID ORDER BY WD.WAVE_ID, O.ORDER_ID";

        /// <summary>
        /// Lines with the same SKU and UOM are merged and their shipped quantities summed, so each
        /// SKU appears once per unit.
        /// </summary>
        private const string SQL_SIGNOFF = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.OWNER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, O.C_CONTACT1, O.C_PHONE1, O.ACTUAL_SHIP_DATE, OD.SKU_ID, S.DESCR, OD.UOM_ID, SUM(OD.SHIPPED_QTY) AS SHIPPED_QTY"
            + " FROM {0}ORDERS O JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID WHERE O.ORDER_ID = @ID"
            + " GROUP BY O.ORDER_ID, OD.SKU_ID, S.DESCR, OD.UOM_ID ORDER BY OD.SKU_ID";

        /// <summary>
        /// One row per order. The LEFT JOIN keeps an order without lines, with QTY null.
        /// </summary>
        private const string SQL_CAR_NOTICE = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.OWNER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, O.CARRIER_ID, O.CARRIER_NAME, O.CARRIER_PHONE, O.DRIVER_NAME, O.TRAILER_NUMBER, "
            + "O.REQUESTED_SHIP_DATE, O.DELIVERY_DATE, O.TOTAL_GROSS_WGT, O.TOTAL_CUBE, SUM(OD.ORIGINAL_QTY) AS QTY FROM {0}ORDERS O LEFT JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = @ID GROUP BY O.ORDER_ID";

        /// <summary>
        /// {1} takes the SKU join on TD, and both callers pass TD as the alias.
        /// </summary>
        private const string SQL_TASKS = "SELECT TD.TASK_DETAIL_ID, TD.TASK_TYPE, TD.DOC_ID, TD.DOC_LINE_ID, TD.ORDER_ID, TD.OWNER_ID, TD.SKU_ID, S.DESCR, TD.LOT, TD.FROM_LOC, TD.FROM_LPN_ID, TD.TO_LOC, TD.TO_LPN_ID, TD.QTY, TD.UOM_ID, TD.STATUS, TD.USER_ID"
            + " FROM {0}TASK_DETAIL TD" + "{1}";
        private const string SQL_PUTAWAY_TASKS = SQL_TASKS + " WHERE TD.DOC_ID = @ID AND TD.TASK_TYPE = 'PA' AND (CARDINALITY(@IDS) = 0 OR TD.TASK_DETAIL_ID = ANY(@IDS)) ORDER BY TD.DOC_LINE_ID, TD.TASK_DETAIL_ID";
        /// <summary>
        /// Returns every task whose ORDER_ID is the order, of any task type, in location order.
        /// </summary>
        private const string SQL_PICK_TASKS = SQL_TASKS + " WHERE TD.ORDER_ID = @ID ORDER BY TD.FROM_LOC, TD.TASK_DETAIL_ID";

        /// <summary>
        /// One row per container: COUNT(*) counts its lines, SUM adds their quantities, and MAX
        /// picks one type, weight and volume from those lines.
        /// </summary>
        private const string SQL_ENCASING = "SELECT SC.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, SC.CONTAINER_ID, MAX(SC.CONTAINER_TYPE) AS CONTAINER_TYPE, COUNT(*) AS LINE_COUNT, SUM(SC.QTY) AS QTY, "
            + "MAX(SC.WEIGHT) AS WEIGHT, MAX(SC.VOLUME) AS VOLUME FROM {0}SHIPMENT_CONTAINER SC JOIN {0}ORDERS O ON O.ORDER_ID = SC.ORDER_ID WHERE SC.ORDER_ID = @ID"
            + " GROUP BY SC.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, SC.CONTAINER_ID ORDER BY SC.CONTAINER_ID";

        private const string SQL_ENCASING_DETAIL = "SELECT SC.*, S.DESCR, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS FROM {0}SHIPMENT_CONTAINER SC JOIN {0}ORDERS O ON O.ORDER_ID = SC.ORDER_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = SC.OWNER_ID AND S.SKU_ID = SC.SKU_ID WHERE SC.ORDER_ID = @ID AND (@CONTAINER_ID = '' OR SC.CONTAINER_ID = @CONTAINER_ID) ORDER BY SC.CONTAINER_ID, SC.ORDER_LINE_ID";

        /// <summary>The tags of a physical count with the request's STATUS (the BLL reads it from the first row).</summary>
        private const string SQL_PHYSICAL = "SELECT PR.STATUS, PR.PHYSICAL_REQUEST_ID, PT.TAG_NO, PT.LOC, PT.OWNER_ID, PT.SKU_ID, S.DESCR, PT.LOT, PT.LPN_ID, PT.UOM_ID, PT.TEAM_NO, PT.GROUP_NO, "
            + "PT.SYS_QTY, PT.COUNT_QTY, PT.RECOUNT_QTY, COALESCE(PT.COUNT_QTY, 0) - COALESCE(PT.SYS_QTY, 0) AS DIFF_QTY FROM {0}PHYSICAL_REQUEST PR JOIN {0}PHYSICAL_TAG PT ON PT.PHYSICAL_REQUEST_ID = PR.PHYSICAL_REQUEST_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = PT.OWNER_ID AND S.SKU_ID = PT.SKU_ID WHERE PR.PHYSICAL_REQUEST_ID = @ID AND (NOT @NON_EMPTY OR COALESCE(PT.SYS_QTY, 0) > 0)";

        private const string SQL_CYCLE_COUNT = "SELECT CCT.*, S.DESCR, L.ZONE_ID FROM {0}CYCLE_COUNT_TAG CCT LEFT JOIN {0}SKU S ON S.OWNER_ID = CCT.OWNER_ID AND S.SKU_ID = CCT.SKU_ID"
            + " LEFT JOIN {0}LOCATION L ON L.LOC = CCT.LOC WHERE CCT.RELEASE_ID = @ID ORDER BY CCT.LOC, CCT.TAG_NO";

        /// <summary>
        /// The line STATUS is returned as LINE_STATUS to keep it apart from the header's M.STATUS.
        /// </summary>
        private const string SQL_MOVEMENT = "SELECT M.MOVEMENT_ID, M.MOVEMENT_TYPE, M.REASON_CODE, M.STATUS, M.CREATED_DATE, MD.LINE_ID, MD.OWNER_ID, MD.SKU_ID, S.DESCR, MD.LOT, MD.FROM_LOC, MD.FROM_LPN_ID, MD.TO_LOC, MD.TO_LPN_ID, "
            + "MD.QTY, MD.UOM_ID, MD.STATUS AS LINE_STATUS FROM {0}MOVEMENT M JOIN {0}MOVEMENT_DETAIL MD ON MD.MOVEMENT_ID = M.MOVEMENT_ID" + "{1} WHERE M.MOVEMENT_ID = @ID ORDER BY MD.LINE_ID";

        private const string SQL_ADJUSTMENT = "SELECT A.ADJUSTMENT_ID, A.ADJUSTMENT_DATE, A.REMARK, AD.LINE_ID, AD.OWNER_ID, AD.SKU_ID, S.DESCR, AD.LOT, AD.LOC, AD.LPN_ID, AD.QTY, AD.UOM_ID, AD.REASON_CODE"
            + " FROM {0}ADJUSTMENT A JOIN {0}ADJUSTMENT_DETAIL AD ON AD.ADJUSTMENT_ID = A.ADJUSTMENT_ID" + "{1} WHERE A.ADJUSTMENT_ID = @ID ORDER BY AD.LINE_ID";

        /// <summary>
        /// Only stock with QTY &gt; 0 is included. {1}, the SKU join on I, comes before the lot
        /// attribute join.
        /// </summary>
        private static readonly string SQL_LPN_LABEL = "SELECT I.LPN_ID, I.OWNER_ID, I.SKU_ID, S.DESCR, I.LOT, I.LOC, I.QTY, " + LOTS
            + " FROM {0}INV_LOT_LOC_LPN I" + "{1} LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = I.LOT WHERE I.LPN_ID = ANY(@IDS) AND I.QTY > 0 ORDER BY I.LPN_ID";

        /// <summary>
        /// REQUIRED_QTY scales each component by the ordered quantity; for example, 2 per kit on a
        /// line of 10 gives 20. The inner join on BOM_DETAIL drops lines whose SKU has no
        /// BOM_DETAIL rows.
        /// </summary>
        private const string SQL_KITTING = "SELECT O.ORDER_ID, O.OWNER_ID, OD.LINE_ID, OD.SKU_ID, S.DESCR, OD.ORIGINAL_QTY, B.SEQ_NO, B.COMPONENT_SKU_ID, CS.DESCR AS COMPONENT_DESCR, B.QTY AS COMPONENT_QTY, "
            + "B.QTY * OD.ORIGINAL_QTY AS REQUIRED_QTY FROM {0}ORDERS O JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID"
            + " JOIN {0}BOM_DETAIL B ON B.OWNER_ID = OD.OWNER_ID AND B.SKU_ID = OD.SKU_ID LEFT JOIN {0}SKU CS ON CS.OWNER_ID = B.OWNER_ID AND CS.SKU_ID = B.COMPONENT_SKU_ID"
            + " WHERE O.ORDER_ID = @ID ORDER BY OD.LINE_ID, B.SEQ_NO";

        /// <summary>The charges of a document of its type (DOC_TYPE InBound, OutBound or Movement): due from the billing object (receivable, From) or due to it (payment, To).</summary>
        private const string SQL_BILL = "SELECT BC.*, S.DESCR FROM {0}BILLING_CREDENCE BC" + "{1} WHERE BC.DOC_ID = @ID AND BC.DOC_TYPE = @DOC_TYPE AND BC.DUE_FROM_TO = @DUE ORDER BY BC.DOC_LINE_ID, BC.BILLING_CREDENCE_ID";

        private const string SQL_IMPORT_RECEIPT = "SELECT IDS.*, IDD.LINE_ID, IDD.SKU_ID, IDD.SKU_DESCR, IDD.ITEM_NO_ID, IDD.ITEM_NO_DESCR, IDD.UOM_ID, IDD.QTY, IDD.RECEIVED_QTY, IDD.UNIT_PRICE, IDD.EXTENDED_PRICE"
            + " FROM {0}IMPORT_DECLARATIONS IDS JOIN {0}IMPORT_DECLARATIONS_DETAIL IDD ON IDD.DECLARATIONS_ID = IDS.DECLARATIONS_ID WHERE IDS.RECEIPT_ID = @ID ORDER BY IDS.DECLARATIONS_ID, IDD.LINE_ID";

        private const string SQL_LOADING = "SELECT LPD.LOAD_ID, LPD.LINE_ID, PD.PICK_DETAIL_ID, PD.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, PD.OWNER_ID, PD.SKU_ID, S.DESCR, PD.LOT, PD.QTY, PD.UOM_ID"
            + " FROM {0}LOAD_PICK_DETAIL LPD JOIN {0}PICK_DETAIL PD ON PD.PICK_DETAIL_ID = LPD.PICK_DETAIL_ID JOIN {0}ORDERS O ON O.ORDER_ID = PD.ORDER_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = PD.OWNER_ID AND S.SKU_ID = PD.SKU_ID WHERE LPD.LOAD_ID = @ID ORDER BY O.ORDER_ID, LPD.LINE_ID";
        #endregion

        /// <summary>
        /// The document: {0} the prefix, {1} the SKU join (S) on the alias.
        /// </summary>
        private static DataSet Doc(string sql, string alias, PrintReportsInfo info, params DbParameter[] ps)
        {
            // A null alias gives no SKU join. The join text is formatted first so its own {0} gets
            // the prefix, and it is then passed in as an argument, whose braces string.Format does
            // not read again. Templates without {1} ignore the extra argument. No template may
            // contain any other literal brace, because string.Format would throw on it.
            string join = alias == null ? string.Empty : string.Format(SKU_JOIN, info.WhLoignID, alias);
            return DAHelper.Query(string.Format(sql, info.WhLoignID, join), ps);
        }

        private static DbParameter ID(string id)
        {
            // Every single-key query names its key @ID.
            return DAHelper.Param("ID", id);
        }

        /// <summary>
        /// The IDs of a list such as A,B or 'A','B' as an array parameter.
        /// </summary>
        private static DbParameter Ids(string ids)
        {
            // Example: the text 'A', B;;'C' splits on commas and semicolons into 'A', B and 'C'.
            // Each part is trimmed of spaces, then quotes, then spaces again, which yields A, B
            // and C. Null or blank text gives an empty array, which ANY matches against nothing.
            List<string> list = new List<string>();
            foreach (string id in (ids ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string v = id.Trim().Trim('\'').Trim();
                // A part made only of quotes or spaces, such as '', is dropped.
                if (v.Length > 0) list.Add(v);
            }
            return DAHelper.Param("IDS", list.ToArray());
        }

        private static DbParameter Ids(List<string> ids)
        {
            // A null list becomes an empty array, so the CARDINALITY filters treat it as no
            // filter.
            return DAHelper.Param("IDS", (ids ?? new List<string>()).ToArray());
        }

        #region Inbound
        public DataSet GetPrintPurchaseOrderInfo(string poID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PURCHASE_ORDER, "PD", printReportsInfo, ID(poID));
        }

        public DataSet GetPrintReceiptInfo(string receiptID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_RECEIPT, "RD", printReportsInfo, ID(receiptID));
        }

        public DataSet GetPrintAllocation(string receiptID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_ALLOCATION, "RD", printReportsInfo, ID(receiptID));
        }

        public DataSet GetPrintReceiptHistoryInfo(string receiptID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_RECEIPT_HISTORY, "IT", printReportsInfo, ID(receiptID));
        }

        public DataSet GetPrintPutawayReportInfo(string receiptID, List<string> taskDetailIDs, PrintReportsInfo printReportsInfo)
        {
            // A null taskDetailIDs prints every putaway task of the receipt.
            return Doc(SQL_PUTAWAY_TASKS, "TD", printReportsInfo, ID(receiptID), Ids(taskDetailIDs));
        }

        public DataSet GetPrintQCReportInfo(string receiptID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_QC, "RD", printReportsInfo, ID(receiptID));
        }

        public DataSet GetPrintImportReceipt(string receiptID, PrintReportsInfo printReportsInfo)
        {
            // The alias is null because the import template has no {1} and selects no SKU columns.
            return Doc(SQL_IMPORT_RECEIPT, null, printReportsInfo, ID(receiptID));
        }

        public DataSet GetPrintLpnLabelInfo(string lpns, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_LPN_LABEL, "I", printReportsInfo, Ids(lpns));
        }
        #endregion

        #region Outbound
        public DataSet GetPrintSalesOrderInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_SALES_ORDER, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintOutboundInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_OUTBOUND, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintOutboundListInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_OUTBOUND_LIST, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintBatchOutboundListReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo)
        {
            // A null waveID is bound as empty text rather than null.
            return Doc(SQL_BATCH_OUTBOUND, null, printReportsInfo, Ids(orderIDs), DAHelper.Param("WAVE_ID", waveID ?? string.Empty));
        }

        public DataSet GetPrintBatchShippingOrderReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo)
        {
            // This uses the same query and parameters as the batch outbound list.
            return Doc(SQL_BATCH_OUTBOUND, null, printReportsInfo, Ids(orderIDs), DAHelper.Param("WAVE_ID", waveID ?? string.Empty));
        }

        public DataSet GetPrintCommoditySignoffInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_SIGNOFF, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintCarNoticeSet(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_CAR_NOTICE, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintPickListReportInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_LIST, null, printReportsInfo, Ids(orderID));
        }

        public DataSet GetPrintBatchPickListReportInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            // Same query as GetPrintPickListReportInfo; the text may hold one order ID or several.
            return Doc(SQL_PICK_LIST, null, printReportsInfo, Ids(orderID));
        }

        public DataSet GetPrintPickWorkReportInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_TASKS, "TD", printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintPickReportInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_ADVICE_ORDERS, null, printReportsInfo, Ids(orderID));
        }

        public DataSet GetPrintBatchPickAdviceReport(string waveID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_ADVICE_WAVE, null, printReportsInfo, DAHelper.Param("WAVE_ID", waveID));
        }

        public DataSet GetPrintBatchPickAdviceReportByOrders(string orderIDs, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_ADVICE_ORDERS, null, printReportsInfo, Ids(orderIDs));
        }

        public DataSet GetPrintMergePickListDetailReportInfo(string detailID, PrintReportsInfo printReportsInfo)
        {
            // detailID is the list text of pick detail IDs, which are summed into pick advice
            // rows.
            return Doc(SQL_PICK_ADVICE_PICKS, null, printReportsInfo, Ids(detailID));
        }

        public DataSet GetPrintPickDivideReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_PICK_DIVIDE, null, printReportsInfo, Ids(orderIDs), DAHelper.Param("WAVE_ID", waveID ?? string.Empty));
        }

        public DataSet GetPrintWaveShipmentReport(string waveIDs, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_WAVE_SHIPMENT, null, printReportsInfo, Ids(waveIDs));
        }

        public DataSet GetShippingOrderRptInfoByID(string shippingID, List<string> pickDetailIDs, PrintReportsInfo printReportsInfo)
        {
            // shippingID is matched against PD.ORDER_ID. An empty or null pickDetailIDs keeps all
            // of its picks.
            return Doc(SQL_SHIPPING_ORDER, null, printReportsInfo, ID(shippingID), Ids(pickDetailIDs));
        }

        public DataSet GetEncasingNote(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_ENCASING, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetEncasingDetailTitle(string orderID, string containerID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_ENCASING_DETAIL, null, printReportsInfo, ID(orderID), DAHelper.Param("CONTAINER_ID", containerID ?? string.Empty));
        }

        public DataSet GetPrintKittingWorkReportInfo(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_KITTING, null, printReportsInfo, ID(orderID));
        }

        public DataSet GetPrintLoading(string loadID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_LOADING, null, printReportsInfo, ID(loadID));
        }
        #endregion

        #region Inventory
        public DataSet GetPrintPCMaintenanceList(string physicalRequestID, string onlyNonEmptyLoc, PrintReportsInfo printReportsInfo)
        {
            // NON_EMPTY is true only for exactly Y, and then tags with a null or zero SYS_QTY are
            // left out. The ORDER BY is appended after the template's WHERE.
            return Doc(SQL_PHYSICAL + " ORDER BY PT.LOC, PT.TAG_NO", null, printReportsInfo, ID(physicalRequestID), DAHelper.Param("NON_EMPTY", onlyNonEmptyLoc == "Y"));
        }

        /// <summary>
        /// The count to review: the tags whose counted quantity differs from the system's come first.
        /// </summary>
        public DataSet GetPrintPCReview(string physicalRequestID, string onlyNonEmptyLoc, PrintReportsInfo printReportsInfo)
        {
            // Booleans sort false before true, so the first sort key puts differing tags first.
            // Example: counting 8 against a system quantity of 10 gives false, so that tag sorts
            // before one counted 10 against 10.
            return Doc(SQL_PHYSICAL + " ORDER BY COALESCE(PT.COUNT_QTY, 0) = COALESCE(PT.SYS_QTY, 0), PT.LOC, PT.TAG_NO", null, printReportsInfo, ID(physicalRequestID), DAHelper.Param("NON_EMPTY", onlyNonEmptyLoc == "Y"));
        }

        public DataSet GetPrintCycleCountByReleaseID(string releaseID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_CYCLE_COUNT, null, printReportsInfo, ID(releaseID));
        }

        public DataSet GetPrintOrderMovementInfo(string movementID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_MOVEMENT, "MD", printReportsInfo, ID(movementID));
        }

        public DataSet GetPrintInventoryAdjustment(string adjustmentID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_ADJUSTMENT, "AD", printReportsInfo, ID(adjustmentID));
        }
        #endregion

        #region Bills
        /// <summary>
        /// SQL_BILL selects S.DESCR, so the SKU join on BC is always needed. DOC_TYPE and DUE must
        /// match the stored text exactly: InBound, OutBound or Movement, and From or To.
        /// </summary>
        private static DataSet Bill(string docID, string docType, string due, PrintReportsInfo info)
        {
            return Doc(SQL_BILL, "BC", info, ID(docID), DAHelper.Param("DOC_TYPE", docType), DAHelper.Param("DUE", due));
        }

        public DataSet GetPrintReceivableBillByReceiptID(string receiptID, PrintReportsInfo printReportsInfo)
        {
            // These are the receipt's charges due from the billing object. The payment variant
            // differs only in passing To.
            return Bill(receiptID, "InBound", "From", printReportsInfo);
        }

        public DataSet GetPrintPaymentBillByReceiptID(string receiptID, PrintReportsInfo printReportsInfo)
        {
            return Bill(receiptID, "InBound", "To", printReportsInfo);
        }

        public DataSet GetPrintReceivableBillByOrderID(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Bill(orderID, "OutBound", "From", printReportsInfo);
        }

        public DataSet GetPrintPaymentBillByOrderID(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Bill(orderID, "OutBound", "To", printReportsInfo);
        }

        public DataSet GetPrintReceivableBillByMovementID(string movementID, PrintReportsInfo printReportsInfo)
        {
            return Bill(movementID, "Movement", "From", printReportsInfo);
        }

        public DataSet GetPrintPaymentBillByMovementID(string movementID, PrintReportsInfo printReportsInfo)
        {
            return Bill(movementID, "Movement", "To", printReportsInfo);
        }
        #endregion
    }
}
