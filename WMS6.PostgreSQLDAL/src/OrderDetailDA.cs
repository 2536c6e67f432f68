/*
 * Data access for ORDER_DETAIL lines keyed by ORDER_ID and an integer LINE_ID, with table names
 * prefixed by whLoginID. Most single-line writes go through Set, which appends the key from Key
 * and refreshes UPDATED_DATE. Lists go through List, which puts SQL_SELECT in front of the given
 * WHERE text. Pick confirmation and allocation reverts change the pick row, the line and the
 * inventory tables with one call to DAHelper.Execute. Some methods pass the caller's DataBase and
 * transaction on, others pass null for both, and deletes can loop over several prefixes.
 */
using System;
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
    /// 发货订单明细 (ORDER_DETAIL). Confirming a pick and reverting an allocation move the pick's
    /// quantity on the line and in the inventory tables (INV_LOT, INV_LOT_LOC_LPN, INV_SKU_LOC) in one batch.
    /// </summary>
    public class OrderDetailDA : IOrderDetailDA
    {
        private const string SQL_SELECT = "SELECT OD.* FROM {0}ORDER_DETAIL OD";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are always set to LOCALTIMESTAMP, whatever the entity
        /// holds, and BATCH_FLAG falls back to 'N' when null.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ORDER_DETAIL (ACTUAL_SHIP_DATE, ADJUSTED_QTY, ALLOCATE_RULE_ID, ALLOCATE_STRATEGY_TYPE, ALLOCATED_QTY, ALT_SKU_ID, BATCH_FLAG, BUYER_PO, CARRIER_ID, CARTON_BREAK, CARTON_GROUP, CARTON_QTY_BREAK, COMPONENT_QTY, COMPONENT_REFERENCE, CONSIGNEE_ID, CREATED_BY, CREATED_DATE, CUBE, DECLARATION_QTY, EFFECTIVE_DATE, ENCASED_QTY, EXPIRY_DATE, EXPIRY_TYPE, EXTENDED_PRICE, EXTERN_LINE_ID, EXTERN_ORDER_ID, EXTERNAL_LOC_SEQUENCE, EXTERNAL_LOT, GROSS_WGT, HEIGHT, INTRANSIT_ID, IS_SUBSTITUTE, LENGTH, LINE_ID, LINE_TYPE, LOT, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, LPN_ID, MIN_SHIPPER_CENT, NET_WGT, OK_TO_SUBSTITUTE, OPEN_QTY, OPP_REQUEST, ORDER_ID, ORIG_CASE_QTY, ORIG_PALLET_QTY, ORIGINAL_LINE_ID, ORIGINAL_QTY, ORIGINAL_SKU, OWNER_ID, PACK_ID, PALLET_ID, PICK_CODE, PICKED_QTY, PICKING_INSTRUCTIONS, PREALLOCATE_RULE_ID, PREALLOCATED_QTY, PRODUCE_DATE, PRODUCT_CUBE, PRODUCT_WEIGHT, QC_AUTO_ADJUST, QC_REQUIRED, QTY_INTRANSIT, RECEIPT_DATE, REMARK, ROTATION, SHELF_LIFE, SHIP_GROUP01, SHIP_GROUP02, SHIP_GROUP03, SHIPPED_QTY, SKU_DESCR, SKU_ID, SKU_ROTATION, STATUS, SUB_FLAG, TARIFF_ID, TAX01, TAX02, TRANSPORTATION_MODE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UN_ENCASED_QTY, UNIT_PRICE, UOM_ID, UPDATE_SOURCE, UPDATED_BY, UPDATED_DATE, VENDOR_ID, WH_ID, WIDTH, WORK_ORDER_ID, WP_RELEASED) VALUES (@ACTUAL_SHIP_DATE, @ADJUSTED_QTY, @ALLOCATE_RULE_ID, @ALLOCATE_STRATEGY_TYPE, @ALLOCATED_QTY, @ALT_SKU_ID, COALESCE(@BATCH_FLAG, 'N'), @BUYER_PO, @CARRIER_ID, @CARTON_BREAK, @CARTON_GROUP, @CARTON_QTY_BREAK, @COMPONENT_QTY, @COMPONENT_REFERENCE, @CONSIGNEE_ID, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @DECLARATION_QTY, @EFFECTIVE_DATE, @ENCASED_QTY, @EXPIRY_DATE, @EXPIRY_TYPE, @EXTENDED_PRICE, @EXTERN_LINE_ID, @EXTERN_ORDER_ID, @EXTERNAL_LOC_SEQUENCE, @EXTERNAL_LOT, @GROSS_WGT, @HEIGHT, @INTRANSIT_ID, @IS_SUBSTITUTE, @LENGTH, @LINE_ID, @LINE_TYPE, @LOT, @LOT_ATTR01, @LOT_ATTR02, @LOT_ATTR03, @LOT_ATTR04, @LOT_ATTR05, @LOT_ATTR06, @LOT_ATTR07, @LOT_ATTR08, @LOT_ATTR09, @LOT_ATTR10, @LPN_ID, @MIN_SHIPPER_CENT, @NET_WGT, @OK_TO_SUBSTITUTE, @OPEN_QTY, @OPP_REQUEST, @ORDER_ID, @ORIG_CASE_QTY, @ORIG_PALLET_QTY, @ORIGINAL_LINE_ID, @ORIGINAL_QTY, @ORIGINAL_SKU, @OWNER_ID, @PACK_ID, @PALLET_ID, @PICK_CODE, @PICKED_QTY, @PICKING_INSTRUCTIONS, @PREALLOCATE_RULE_ID, @PREALLOCATED_QTY, @PRODUCE_DATE, @PRODUCT_CUBE, @PRODUCT_WEIGHT, @QC_AUTO_ADJUST, @QC_REQUIRED, @QTY_INTRANSIT, @RECEIPT_DATE, @REMARK, @ROTATION, @SHELF_LIFE, @SHIP_GROUP01, @SHIP_GROUP02, @SHIP_GROUP03, @SHIPPED_QTY, @SKU_DESCR, @SKU_ID, @SKU_ROTATION, @STATUS, @SUB_FLAG, @TARIFF_ID, @TAX01, @TAX02, @TRANSPORTATION_MODE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UN_ENCASED_QTY, @UNIT_PRICE, @UOM_ID, @UPDATE_SOURCE, @UPDATED_BY, LOCALTIMESTAMP, @VENDOR_ID, @WH_ID, @WIDTH, @WORK_ORDER_ID, @WP_RELEASED)";
        /// <summary>
        /// Overwrites every column except ORDER_ID, LINE_ID and the creation fields, so a null in
        /// the entity clears the stored value. UPDATED_DATE is always the database time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ORDER_DETAIL SET ACTUAL_SHIP_DATE = @ACTUAL_SHIP_DATE, ADJUSTED_QTY = @ADJUSTED_QTY, ALLOCATE_RULE_ID = @ALLOCATE_RULE_ID, ALLOCATE_STRATEGY_TYPE = @ALLOCATE_STRATEGY_TYPE, ALLOCATED_QTY = @ALLOCATED_QTY, ALT_SKU_ID = @ALT_SKU_ID, BATCH_FLAG = @BATCH_FLAG, BUYER_PO = @BUYER_PO, CARRIER_ID = @CARRIER_ID, CARTON_BREAK = @CARTON_BREAK, CARTON_GROUP = @CARTON_GROUP, CARTON_QTY_BREAK = @CARTON_QTY_BREAK, COMPONENT_QTY = @COMPONENT_QTY, COMPONENT_REFERENCE = @COMPONENT_REFERENCE, CONSIGNEE_ID = @CONSIGNEE_ID, CUBE = @CUBE, DECLARATION_QTY = @DECLARATION_QTY, EFFECTIVE_DATE = @EFFECTIVE_DATE, ENCASED_QTY = @ENCASED_QTY, EXPIRY_DATE = @EXPIRY_DATE, EXPIRY_TYPE = @EXPIRY_TYPE, EXTENDED_PRICE = @EXTENDED_PRICE, EXTERN_LINE_ID = @EXTERN_LINE_ID, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, EXTERNAL_LOC_SEQUENCE = @EXTERNAL_LOC_SEQUENCE, EXTERNAL_LOT = @EXTERNAL_LOT, GROSS_WGT = @GROSS_WGT, HEIGHT = @HEIGHT, INTRANSIT_ID = @INTRANSIT_ID, IS_SUBSTITUTE = @IS_SUBSTITUTE, LENGTH = @LENGTH, LINE_TYPE = @LINE_TYPE, LOT = @LOT, LOT_ATTR01 = @LOT_ATTR01, LOT_ATTR02 = @LOT_ATTR02, LOT_ATTR03 = @LOT_ATTR03, LOT_ATTR04 = @LOT_ATTR04, LOT_ATTR05 = @LOT_ATTR05, LOT_ATTR06 = @LOT_ATTR06, LOT_ATTR07 = @LOT_ATTR07, LOT_ATTR08 = @LOT_ATTR08, LOT_ATTR09 = @LOT_ATTR09, LOT_ATTR10 = @LOT_ATTR10, LPN_ID = @LPN_ID, MIN_SHIPPER_CENT = @MIN_SHIPPER_CENT, NET_WGT = @NET_WGT, OK_TO_SUBSTITUTE = @OK_TO_SUBSTITUTE, OPEN_QTY = @OPEN_QTY, OPP_REQUEST = @OPP_REQUEST, ORIG_CASE_QTY = @ORIG_CASE_QTY, ORIG_PALLET_QTY = @ORIG_PALLET_QTY, ORIGINAL_LINE_ID = @ORIGINAL_LINE_ID, ORIGINAL_QTY = @ORIGINAL_QTY, ORIGINAL_SKU = @ORIGINAL_SKU, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PALLET_ID = @PALLET_ID, PICK_CODE = @PICK_CODE, PICKED_QTY = @PICKED_QTY, PICKING_INSTRUCTIONS = @PICKING_INSTRUCTIONS, PREALLOCATE_RULE_ID = @PREALLOCATE_RULE_ID, PREALLOCATED_QTY = @PREALLOCATED_QTY, PRODUCE_DATE = @PRODUCE_DATE, PRODUCT_CUBE = @PRODUCT_CUBE, PRODUCT_WEIGHT = @PRODUCT_WEIGHT, QC_AUTO_ADJUST = @QC_AUTO_ADJUST, QC_REQUIRED = @QC_REQUIRED, QTY_INTRANSIT = @QTY_INTRANSIT, RECEIPT_DATE = @RECEIPT_DATE, REMARK = @REMARK, ROTATION = @ROTATION, SHELF_LIFE = @SHELF_LIFE, SHIP_GROUP01 = @SHIP_GROUP01, SHIP_GROUP02 = @SHIP_GROUP02, SHIP_GROUP03 = @SHIP_GROUP03, SHIPPED_QTY = @SHIPPED_QTY, SKU_DESCR = @SKU_DESCR, SKU_ID = @SKU_ID, SKU_ROTATION = @SKU_ROTATION, STATUS = @STATUS, SUB_FLAG = @SUB_FLAG, TARIFF_ID = @TARIFF_ID, TAX01 = @TAX01, TAX02 = @TAX02, TRANSPORTATION_MODE = @TRANSPORTATION_MODE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UN_ENCASED_QTY = @UN_ENCASED_QTY, UNIT_PRICE = @UNIT_PRICE, UOM_ID = @UOM_ID, UPDATE_SOURCE = @UPDATE_SOURCE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VENDOR_ID = @VENDOR_ID, WH_ID = @WH_ID, WIDTH = @WIDTH, WORK_ORDER_ID = @WORK_ORDER_ID, WP_RELEASED = @WP_RELEASED WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Written without a table alias so it fits UPDATE, DELETE and the unaliased SELECT 1;
        /// GetOrderDetailByID rewrites it for the aliased SELECT.
        /// </summary>
        private const string SQL_LINE = " WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Each SUM is wrapped in COALESCE, so an order with no lines still yields one row of nine
        /// zeros.
        /// </summary>
        private const string SQL_TOTALS = "SELECT COALESCE(SUM(ORIGINAL_QTY), 0), COALESCE(SUM(PREALLOCATED_QTY), 0), COALESCE(SUM(ALLOCATED_QTY), 0), COALESCE(SUM(PICKED_QTY), 0), COALESCE(SUM(SHIPPED_QTY), 0),"
            + " COALESCE(SUM(EXTENDED_PRICE), 0), COALESCE(SUM(CUBE), 0), COALESCE(SUM(NET_WGT), 0), COALESCE(SUM(GROSS_WGT), 0) FROM {0}ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID";
        /// <summary>
        /// The order's columns that stand in for an empty one of its line in a wave template's list: WaveTemplateBLL groups the lines by them.
        /// </summary>
        private static readonly string[] WAVE_ORDER_COLUMNS = { "CONSIGNEE_ID", "CARRIER_ID", "TRANSPORTATION_MODE" };
        private const string SQL_WAVE_TEMPLATE = "SELECT * FROM (SELECT OD.*, O.CONSIGNEE_ID AS O_CONSIGNEE_ID, O.CARRIER_ID AS O_CARRIER_ID, O.TRANSPORTATION_MODE AS O_TRANSPORTATION_MODE, DENSE_RANK() OVER (ORDER BY O.PRIORITY, O.ORDER_ID) AS ORDER_RANK FROM {0}ORDER_DETAIL OD JOIN {0}ORDERS O ON O.ORDER_ID = OD.ORDER_ID"
            + " LEFT JOIN {0}SKU SKU ON SKU.OWNER_ID = OD.OWNER_ID AND SKU.SKU_ID = OD.SKU_ID"
            + " JOIN (SELECT ORDER_ID, COUNT(*) AS TOTALCOUNT FROM {0}ORDER_DETAIL GROUP BY ORDER_ID) ORDERCOUNT ON ORDERCOUNT.ORDER_ID = OD.ORDER_ID"
            + " JOIN (SELECT ORDER_ID, COUNT(DISTINCT SKU_ID) AS TOTALSKUCOUNT, SUM(ORIGINAL_QTY) AS TOTALQTY, SUM(GROSS_WGT) AS TOTALWGT, SUM(CUBE) AS TOTALCUBE FROM {0}ORDER_DETAIL GROUP BY ORDER_ID) ORDERSKUCOUNT ON ORDERSKUCOUNT.ORDER_ID = OD.ORDER_ID"
            + "{1}) X WHERE @MAX_ORDERS <= 0 OR X.ORDER_RANK <= @MAX_ORDERS ORDER BY X.ORDER_ID, X.LINE_ID";
        /// <summary>Confirms a pick: the line and the lot move it from allocated to picked, the stock moves from LOC to TO_LOC.</summary>
        private const string SQL_CONFIRM_PICKED = "UPDATE {0}PICK_DETAIL SET STATUS = 'Picked', TO_LOC = @TO_LOC, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PICK_DETAIL_ID = @PICK_DETAIL_ID;"
            + " UPDATE {0}ORDER_DETAIL SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @ORDER_LINE_ID;"
            + " UPDATE {0}INV_LOT SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT;"
            + " UPDATE {0}INV_LOT_LOC_LPN SET QTY = QTY - @QTY, ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT AND LOC = @LOC AND COALESCE(LPN_ID, '') = COALESCE(@LPN_ID, '');"
            + " UPDATE {0}INV_LOT_LOC_LPN SET QTY = QTY + @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT AND LOC = @TO_LOC AND COALESCE(LPN_ID, '') = COALESCE(@LPN_ID, '');"
            + " UPDATE {0}INV_SKU_LOC SET QTY = QTY - @QTY, ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND LOC = @LOC;"
            + " UPDATE {0}INV_SKU_LOC SET QTY = QTY + @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND LOC = @TO_LOC";
        /// <summary>Reverts an allocation: the pick is deleted and its quantity leaves the line's and the stock's allocated quantity.</summary>
        private const string SQL_REVERT_ALLOCATE = "UPDATE {0}ORDER_DETAIL SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @ORDER_LINE_ID;"
            + " UPDATE {0}INV_LOT SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT;"
            + " UPDATE {0}INV_LOT_LOC_LPN SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT AND LOC = @LOC AND COALESCE(LPN_ID, '') = COALESCE(@LPN_ID, '');"
            + " UPDATE {0}INV_SKU_LOC SET ALLOCATED_QTY = ALLOCATED_QTY - @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND LOC = @LOC;"
            + " DELETE FROM {0}PICK_DETAIL WHERE PICK_DETAIL_ID = @PICK_DETAIL_ID AND STATUS = 'New'";

        #region Read

        /// <summary>
        /// True when a line with this order ID and line ID already exists; Key binds the line ID as
        /// an int.
        /// </summary>
        public bool CheckOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}ORDER_DETAIL", whLoginID) + SQL_LINE, Key(orderID, lineID));
        }

        public bool CheckOrderDetailIDUnique(string orderID, string lineID, string whLoginID)
        {
            // Same check with no DataBase or transaction.
            return CheckOrderDetailIDUnique(null, null, orderID, lineID, whLoginID);
        }

        public bool CheckOrderDetailSkuExist(string docID, string skuID, string whLoginID)
        {
            // True when the order already has any line for the SKU.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID AND SKU_ID = @SKU_ID", whLoginID), DAHelper.Param("ORDER_ID", docID), DAHelper.Param("SKU_ID", skuID));
        }

        /// <summary>
        /// The lot's stock rows with the quantity still free (QTYAVAILABLE), largest first for the
        /// strategies that name full units, else by location; only rows that can give at least one allocation unit.
        /// </summary>
        public DataSet GetInvQty4AllocateByStrategy(DataBase dataBase, DbTransaction tran, string allocateStrategy, string lot, string uomQty, string ownerID, string skuID, string whLoginID)
        {
            // QTYAVAILABLE is QTY less the allocated and picked quantities, with null counted as
            // 0. For example, QTY 10, allocated 3 and picked null give 7, and rows at 0 or below
            // are left out. When the strategy text contains MAX in any case, rows sort by that
            // amount, largest first. Otherwise the CASE gives every row 0, and the order falls to
            // LOC and LPN_ID.
            string sql = string.Format("SELECT LLL.LOT, LLL.LOC, LLL.LPN_ID, LLL.OWNER_ID, LLL.SKU_ID, LLL.QTY - COALESCE(LLL.ALLOCATED_QTY, 0) - COALESCE(LLL.PICKED_QTY, 0) AS QTYAVAILABLE"
                + " FROM {0}INV_LOT_LOC_LPN LLL WHERE LLL.LOT = @LOT AND LLL.OWNER_ID = @OWNER_ID AND LLL.SKU_ID = @SKU_ID AND LLL.QTY - COALESCE(LLL.ALLOCATED_QTY, 0) - COALESCE(LLL.PICKED_QTY, 0) > 0"
                + " ORDER BY CASE WHEN UPPER(@STRATEGY) LIKE '%MAX%' THEN LLL.QTY - COALESCE(LLL.ALLOCATED_QTY, 0) - COALESCE(LLL.PICKED_QTY, 0) ELSE 0 END DESC, LLL.LOC, LLL.LPN_ID", whLoginID);
            // A null strategy is bound as an empty string, which never matches '%MAX%'.
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LOT", lot), DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("STRATEGY", allocateStrategy ?? string.Empty));
        }

        public int GetMaxOrderDetailLineID(DataBase dataBase, DbTransaction tran, string orderIDs, string whLoginID)
        {
            // COALESCE makes an order with no lines return 0 rather than null, so Convert.ToInt32
            // always gets a number.
            return Convert.ToInt32(DAHelper.Scalar(dataBase, tran, string.Format("SELECT COALESCE(MAX(LINE_ID), 0) FROM {0}ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("ORDER_ID", orderIDs)));
        }

        /// <summary>
        /// The order's shipped lines for billing, the billing object being the owner, the customer (consignee), the line's vendor, the carrier or else the bill-to party.
        /// </summary>
        public List<BillingOrderDetailInfo> GetOrderBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID)
        {
            // Every line of the order is returned, with SHIPPED_QTY as QTY. The billing object
            // chooses both the ID and the name. Owner uses the order's owner for both, Customer
            // the consignee and C_COMPANY, Vendor the line's vendor and its VENDOR company, and
            // Carrier the carrier and its name. Any other value, null included, falls to
            // BILL_TO_ID and B_COMPANY.
            string sql = string.Format("SELECT OD.ORDER_ID AS DOC_ID, O.EXTERN_ORDER_ID AS EXTERNAL_DOC_ID, OD.OWNER_ID, OD.SKU_ID, OD.SHIPPED_QTY AS QTY, 'OutBound' AS BILLING_TYPE,"
                + " CASE @OBJECT WHEN 'Owner' THEN O.OWNER_ID WHEN 'Customer' THEN O.CONSIGNEE_ID WHEN 'Vendor' THEN OD.VENDOR_ID WHEN 'Carrier' THEN O.CARRIER_ID ELSE O.BILL_TO_ID END AS BILLING_OBJECT_ID,"
                + " CASE @OBJECT WHEN 'Owner' THEN O.OWNER_ID WHEN 'Customer' THEN O.C_COMPANY WHEN 'Vendor' THEN (SELECT V.COMPANY FROM {0}VENDOR V WHERE V.VENDOR_ID = OD.VENDOR_ID) WHEN 'Carrier' THEN O.CARRIER_NAME ELSE O.B_COMPANY END AS BILLING_OBJECT_NAME"
                + " FROM {0}ORDER_DETAIL OD JOIN {0}ORDERS O ON O.ORDER_ID = OD.ORDER_ID WHERE OD.ORDER_ID = @ORDER_ID ORDER BY OD.LINE_ID", whLoginID);
            return DAHelper.ToList<BillingOrderDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", docID), DAHelper.Param("OBJECT", billingObject)));
        }

        public OrderDetailInfo GetOrderDetailByID(string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetOrderDetailByID(null, null, orderID, orderLineID, whLoginID, pubParasInfo);
        }

        public OrderDetailInfo GetOrderDetailByID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // SQL_LINE is rewritten for the OD alias. Each Replace matches only a space before the
            // column, not the @ names, which gives " WHERE OD.ORDER_ID = @ORDER_ID AND OD.LINE_ID
            // = @LINE_ID".
            return DAHelper.First<OrderDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_LINE.Replace(" ORDER_ID", " OD.ORDER_ID").Replace(" LINE_ID", " OD.LINE_ID"), Key(orderID, orderLineID)));
        }

        /// <summary>
        /// The lines by the BLL's fragments, of the query entity's order when it names one.
        /// </summary>
        public DataSet GetOrderDetailByPagerQueryList(List<string> searchConditionList, OrderDetailQueryEntity orderDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's list is copied, so adding the order filter leaves it unchanged, and a
            // null list counts as empty.
            List<string> where = new List<string>(searchConditionList ?? new List<string>());
            // orderDetailQueryEntity is dereferenced here, so it must not be null.
            if (!string.IsNullOrEmpty(orderDetailQueryEntity.OrderID))
            {
                where.Add(" OD.ORDER_ID = @ORDER_ID");
            }
            string sql = DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), orderDetailQueryEntity, "OD.ORDER_ID, OD.LINE_ID");
            // ORDER_ID is bound whether or not the filter was added.
            return DAHelper.Query(sql, DAHelper.Param("ORDER_ID", orderDetailQueryEntity.OrderID));
        }

        public List<OrderDetailInfo> GetOrderDetailInfoByWaveTemplate(List<string> waveWhereStr, string maxOrders, string whLoginID, PubParasInfo pubParasInfo)
        {
            int max;
            // A missing or non-numeric maxOrders leaves max at 0, which the query's @MAX_ORDERS <=
            // 0 test reads as no limit. Example: "2" keeps the lines of the two first-ranked
            // orders.
            int.TryParse(maxOrders, out max);
            // The prefix fills every {0} in the template, and the joined filter fills {1}.
            string sql = string.Format(SQL_WAVE_TEMPLATE, whLoginID, DAHelper.Where(waveWhereStr));
            DataSet ds = DAHelper.Query(sql, DAHelper.Param("MAX_ORDERS", max));
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                foreach (string column in WAVE_ORDER_COLUMNS)
                {
                    // A DBNull value is not a string, so the as-cast gives null and it counts as
                    // empty too. The line's own consignee, carrier or transport mode is then taken
                    // from the matching O_ column of its order.
                    if (string.IsNullOrEmpty(row[column] as string))
                    {
                        row[column] = row["O_" + column];
                    }
                }
            }
            // Rows are mapped to entities only after every row has been patched.
            return DAHelper.ToList<OrderDetailInfo>(ds);
        }

        /// <summary>
        /// The order's lines; sqlString is the caller's " AND ..." on OD.
        /// </summary>
        public List<OrderDetailInfo> GetOrderDetailListByOrderID(string orderID, string sqlString, string whLoginID, PubParasInfo pubParasInfo)
        {
            // sqlString is pasted between the order filter and ORDER BY, so it must be empty or
            // start with AND.
            return List(null, null, whLoginID, " WHERE OD.ORDER_ID = @ORDER_ID " + sqlString + " ORDER BY OD.LINE_ID", DAHelper.Param("ORDER_ID", orderID));
        }

        public List<OrderDetailInfo> GetOrderDetailListByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return List(dataBase, tran, whLoginID, " WHERE OD.ORDER_ID = @ORDER_ID ORDER BY OD.LINE_ID", DAHelper.Param("ORDER_ID", orderID));
        }

        public List<OrderDetailInfo> GetOrderDetailListByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Same list with no DataBase or transaction.
            return GetOrderDetailListByOrderID(null, null, orderID, whLoginID, pubParasInfo);
        }

        /// <summary>
        /// The order's lines packed into the container (SHIPMENT_CONTAINER), or all lines when no container is given.
        /// </summary>
        public List<OrderDetailInfo> GetOrderDetailListByOrderIDAndContainerID(string orderID, string containerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // COALESCE(@CONTAINER_ID, '') = '' makes a null or empty container select every line
            // of the order. Otherwise a line is kept only when a SHIPMENT_CONTAINER row for that
            // order line names the container.
            string where = string.Format(" WHERE OD.ORDER_ID = @ORDER_ID AND (COALESCE(@CONTAINER_ID, '') = '' OR EXISTS (SELECT 1 FROM {0}SHIPMENT_CONTAINER SC WHERE SC.ORDER_ID = OD.ORDER_ID AND SC.ORDER_LINE_ID = OD.LINE_ID AND SC.CONTAINER_ID = @CONTAINER_ID)) ORDER BY OD.LINE_ID", whLoginID);
            return List(null, null, whLoginID, where, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("CONTAINER_ID", containerID));
        }

        /// <summary>
        /// The lines that still have picked or allocated quantity to ship.
        /// </summary>
        public List<string> GetOrderLineIDByOrderID4Shipping(string orderID, string whLoginID)
        {
            // Null picked or allocated quantities count as 0, so a line is listed only when either
            // one is above zero.
            DataSet ds = DAHelper.Query(string.Format("SELECT LINE_ID FROM {0}ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID AND (COALESCE(PICKED_QTY, 0) > 0 OR COALESCE(ALLOCATED_QTY, 0) > 0) ORDER BY LINE_ID", whLoginID), DAHelper.Param("ORDER_ID", orderID));
            List<string> list = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Column 0 is LINE_ID, so the IDs come back as text in LINE_ID order.
                list.Add(row[0].ToString());
            }
            return list;
        }

        /// <summary>
        /// Original, pre-allocated, allocated, picked and shipped quantity, extended price, cube, net and gross weight of the order's lines.
        /// </summary>
        public List<string> GetTotalQTYPriceByOrderID(string orderID, string whLoginID)
        {
            // Rows[0] always exists, because the aggregate query returns one row even when the
            // order has no lines.
            DataRow row = DAHelper.Query(string.Format(SQL_TOTALS, whLoginID), DAHelper.Param("ORDER_ID", orderID)).Tables[0].Rows[0];
            List<string> list = new List<string>();
            foreach (object value in row.ItemArray)
            {
                // Each of the nine sums becomes a decimal string, in SQL_TOTALS order. Lines with
                // ORIGINAL_QTY 5 and 3 make the first entry the text of 8.
                list.Add(Convert.ToDecimal(value).ToString());
            }
            return list;
        }

        #endregion

        #region Write

        public bool ConfirmPicked(PickDetailInfo pickDetailInfo, string whLoginID)
        {
            // The batch marks the pick as Picked with its TO_LOC and moves @QTY from allocated to
            // picked on the order line and on the lot. In INV_LOT_LOC_LPN and INV_SKU_LOC it takes
            // @QTY off QTY and allocated at LOC and adds it to QTY and picked at TO_LOC. Example:
            // 5 moved from A to B turns A's QTY 20 and allocated 5 into 15 and 0, and B gains 5
            // QTY and 5 picked. COALESCE(LPN_ID, '') lets a null LPN match a null LPN.
            string sql = string.Format(SQL_CONFIRM_PICKED, whLoginID);
            // Every parameter comes from the pick entity, bound against the formatted batch. The
            // result is true when DAHelper.Execute reports more than zero rows.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, pickDetailInfo)) > 0;
        }

        public bool RevertOrderDetailAllocate(PickDetailInfo pickDetailInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The batch takes @QTY off allocated on the order line, the lot, the LOC stock row and
            // the SKU-location row. It then deletes the pick row, but only while its STATUS is
            // still 'New'.
            string sql = string.Format(SQL_REVERT_ALLOCATE, whLoginID);
            // UPDATED_BY is passed from the caller's UserID along with the fields bound from the
            // pick entity.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, pickDetailInfo, DAHelper.Param("UPDATED_BY", pubParasInfo.UserID))) > 0;
        }

        /// <summary>
        /// Releases the line's pre-allocations: their quantity leaves the lots' pre-allocated
        /// quantity, the rows are deleted and the line's pre-allocated quantity is set to 0. Returns the released quantity.
        /// </summary>
        public decimal RevertOrderDetailPreAllocate(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // LINE_ID is bound as an int through Convert.ToInt32, as in Key.
            DbParameter[] ps = { DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", Convert.ToInt32(orderLineID)), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID) };
            // The sum is read before the batch below deletes the pre-allocation rows, since
            // nothing would be left to add up afterwards.
            object qty = DAHelper.Scalar(dataBase, tran, string.Format("SELECT COALESCE(SUM(QTY), 0) FROM {0}PREALLOCATE_PICK_DETAIL WHERE ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = @LINE_ID", whLoginID), ps);
            // Statement order matters: INV_LOT must be reduced from the grouped
            // PREALLOCATE_PICK_DETAIL rows before the DELETE removes them. Example: rows of 4 and
            // 6 on lot L1 reduce L1's pre-allocated quantity by 10, and the method returns 10.
            string sql = "UPDATE {0}INV_LOT IL SET PREALLOCATED_QTY = IL.PREALLOCATED_QTY - P.QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP"
                + " FROM (SELECT LOT, SUM(QTY) AS QTY FROM {0}PREALLOCATE_PICK_DETAIL WHERE ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = @LINE_ID GROUP BY LOT) P WHERE IL.LOT = P.LOT;"
                + " DELETE FROM {0}PREALLOCATE_PICK_DETAIL WHERE ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = @LINE_ID;"
                + " UPDATE {0}ORDER_DETAIL SET PREALLOCATED_QTY = 0, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";
            // Clone gives the batch new parameter objects with the same names and values, rather
            // than the ones already passed to the scalar query.
            DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), Clone(ps));
            return Convert.ToDecimal(qty);
        }

        public int DeleteOrderDetail(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> lineID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // For each prefix, orderIDs and lineID are paired by index, so lineID needs at
                // least as many entries as orderIDs. The counts of all the deletes are summed.
                for (int i = 0; i < orderIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ORDER_DETAIL", whLoginID) + SQL_LINE, Key(orderIDs[i], lineID[i]));
                }
            }
            return count;
        }

        public int DeleteOrderDetail(DbConnection conn, DbTransaction tran, List<string> delOrdersList, List<string> dataBaseID)
        {
            // Passes a new DataBase and the caller's transaction to the overload that deletes
            // whole orders.
            return DeleteOrderDetail(new DataBase(), tran, delOrdersList, dataBaseID);
        }

        public int DeleteOrderDetail(DataBase dataBase, DbTransaction tran, List<string> orderID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A new parameter list per prefix, filled by DAHelper.InList for the IN fragment
                // it returns.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ORDER_DETAIL WHERE ORDER_ID IN {1}", whLoginID, DAHelper.InList(orderID, ps, "ORDER_ID")), ps.ToArray());
            }
            return count;
        }

        public int InsertOrderDetail(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // The entity's fields are bound by the @ names in the formatted INSERT.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, orderDetailInfo));
        }

        /// <summary>
        /// Copies the old order's lines to the new order as new lines with no quantities moved.
        /// </summary>
        public void IsCopyOrderDetail(DataBase dataBase, DbTransaction tran, string orderID, string oldOrderID, string userID, string whLoginID)
        {
            // Read with the caller's DataBase and transaction; this overload does not use
            // pubParasInfo, so null is passed.
            List<OrderDetailInfo> lines = GetOrderDetailListByOrderID(dataBase, tran, oldOrderID, whLoginID, null);
            foreach (OrderDetailInfo line in lines)
            {
                line.OrderID = orderID;
                line.Status = OrderStatus.New;
                // Each copy keeps its line ID and other fields but moves to the new order as a New
                // line. Every moved quantity is reset to 0, the user becomes creator and updater,
                // and the INSERT sets fresh dates.
                line.PreallocatedQty = line.AllocatedQty = line.PickedQty = line.ShippedQty = 0;
                line.CreatedBy = line.UpdatedBy = userID;
                InsertOrderDetail(dataBase, tran, line, whLoginID);
            }
        }

        /// <summary>
        /// Adds the quantity to the declared quantity (""), or takes it off ("DELETE", a deleted declaration).
        /// </summary>
        public void UpdateOrderDeclarationQtyByOrderIDLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, decimal qty, string operation, string userID, string whLoginID)
        {
            // Any operation other than DELETE (compared without case, and null included) adds the
            // quantity. So qty 3 with "delete" adds -3, and with "" adds 3. A null DECLARATION_QTY
            // counts as 0.
            Set(dataBase, tran, whLoginID, orderID, orderLineID, "DECLARATION_QTY = COALESCE(DECLARATION_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY",
                DAHelper.Param("QTY", string.Equals(operation, "DELETE", StringComparison.OrdinalIgnoreCase) ? -qty : qty), DAHelper.Param("UPDATED_BY", userID));
        }

        public int UpdateOrderDetail(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Rewrites the whole line found by the entity's ORDER_ID and LINE_ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, orderDetailInfo));
        }

        public void UpdateOrderDetailActualShipDateByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string actualShipDate, string userID, string whLoginID)
        {
            // PostgreSQL casts the date text to TIMESTAMP, so it must be in a form the database
            // can read.
            Set(dataBase, tran, whLoginID, orderID, lineID, "ACTUAL_SHIP_DATE = CAST(@ACTUAL_SHIP_DATE AS TIMESTAMP), UPDATED_BY = @UPDATED_BY", DAHelper.Param("ACTUAL_SHIP_DATE", actualShipDate), DAHelper.Param("UPDATED_BY", userID));
        }

        public void UpdateOrderDetailBatchFlag(DataBase dataBase, DbTransaction tran, string batchFlag, string orderID, string orderLineID, string whLoginID)
        {
            Set(dataBase, tran, whLoginID, orderID, orderLineID, "BATCH_FLAG = @BATCH_FLAG", DAHelper.Param("BATCH_FLAG", batchFlag));
        }

        public void UpdateOrderDetailOrderTrackingByID(DataBase dataBase, DbTransaction tran, string orderIDList, string ordersStatus, string whLoginID)
        {
            // Sets the status on every line of the order named by orderIDList and leaves
            // UPDATED_BY unchanged.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}ORDER_DETAIL SET STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("STATUS", ordersStatus), DAHelper.Param("ORDER_ID", orderIDList));
        }

        /// <summary>
        /// Records the quantity lost in transit on each line (ADJUSTED_QTY).
        /// </summary>
        public void UpdateOrderDetailPartLostByID(DataBase dataBase, DbTransaction tran, string orderIDList, List<string> lineID, List<decimal> numberLost, string whLoginID)
        {
            // lineID and numberLost are paired by index, and ADJUSTED_QTY is overwritten, not
            // added to.
            for (int i = 0; i < lineID.Count; i++)
            {
                Set(dataBase, tran, whLoginID, orderIDList, lineID[i], "ADJUSTED_QTY = @QTY", DAHelper.Param("QTY", numberLost[i]));
            }
        }

        public void UpdateOrderDetailStatus(DataBase dataBase, DbTransaction tran, string orderID, string status, string userID, string whLoginID)
        {
            // Every line of the order gets the status and the user.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}ORDER_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID),
                DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", orderID));
        }

        public void UpdateOrderDetailStatus(string orderID, string lineID, string status, string updatedBy, string whLoginID)
        {
            // Changes one line only, through Set.
            Set(null, null, whLoginID, orderID, lineID, "STATUS = @STATUS, UPDATED_BY = @UPDATED_BY", DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", updatedBy));
        }

        public void UpdateOrderDetailStatusAndQty(string orderID, string lineID, string orderDetailStuats, decimal totalAllocatedQty, string updatedBy, string updateType, string whLoginID)
        {
            // Same update with no DataBase or transaction.
            UpdateOrderDetailStatusAndQty(null, null, orderID, lineID, orderDetailStuats, totalAllocatedQty, updatedBy, updateType, whLoginID);
        }

        /// <summary>
        /// Sets the status and moves the quantity by the update type: Status sets the status only (the
        /// pre-allocation revert has cleared the quantity), PreAllocatedQty adds it to the pre-allocated
        /// quantity, AllocatedQty moves it from pre-allocated to allocated,
        /// AllocatedQtyOnly adds it to allocated (RevertAllocatedQty takes it off), PickedQty moves it
        /// from allocated to picked, ShippedQty from picked to shipped, UnShippedQtyToPicked back
        /// from shipped to picked and UnShippedQty takes it off shipped.
        /// </summary>
        public void UpdateOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, decimal qty, string updatedBy, string updateType, string whLoginID)
        {
            string set;
            switch (updateType)
            {
                // The self-assignment keeps the SET list valid between the status and UPDATED_BY
                // while changing no quantity.
                case "Status": set = "PREALLOCATED_QTY = PREALLOCATED_QTY"; break;
                case "PreAllocatedQty": set = "PREALLOCATED_QTY = COALESCE(PREALLOCATED_QTY, 0) + @QTY"; break;
                // GREATEST keeps the pre-allocated quantity from going below 0. For example,
                // pre-allocated 5 and qty 8 give allocated +8 and pre-allocated 0.
                case "AllocatedQty": set = "ALLOCATED_QTY = COALESCE(ALLOCATED_QTY, 0) + @QTY, PREALLOCATED_QTY = GREATEST(COALESCE(PREALLOCATED_QTY, 0) - @QTY, 0)"; break;
                case "AllocatedQtyOnly": set = "ALLOCATED_QTY = COALESCE(ALLOCATED_QTY, 0) + @QTY"; break;
                case "RevertAllocatedQty": set = "ALLOCATED_QTY = COALESCE(ALLOCATED_QTY, 0) - @QTY"; break;
                case "PickedQty": set = "PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY, ALLOCATED_QTY = COALESCE(ALLOCATED_QTY, 0) - @QTY"; break;
                case "ShippedQty": set = "SHIPPED_QTY = COALESCE(SHIPPED_QTY, 0) + @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) - @QTY"; break;
                case "UnShippedQtyToPicked": set = "SHIPPED_QTY = COALESCE(SHIPPED_QTY, 0) - @QTY, PICKED_QTY = COALESCE(PICKED_QTY, 0) + @QTY"; break;
                case "UnShippedQty": set = "SHIPPED_QTY = COALESCE(SHIPPED_QTY, 0) - @QTY"; break;
                // An unknown or null updateType throws before any SQL runs.
                default: throw new ArgumentException(updateType, "updateType");
            }
            // The chosen assignments sit between the status and UPDATED_BY, and Set adds the key
            // and UPDATED_DATE.
            Set(dataBase, tran, whLoginID, orderID, orderLineID, "STATUS = @STATUS, " + set + ", UPDATED_BY = @UPDATED_BY", DAHelper.Param("STATUS", status), DAHelper.Param("QTY", qty), DAHelper.Param("UPDATED_BY", updatedBy));
        }

        public void UpdateOrderDetailUDF(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The same text is the SET list and the template from which Bind reads the @ names,
            // with UPDATED_BY taken from the caller's UserID.
            string set = "UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UDF10 = @UDF10, UPDATED_BY = @UPDATED_BY";
            // The line ID is turned back into text because Set goes through Key, which converts it
            // to an int again.
            Set(dataBase, tran, whLoginID, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), set, DAHelper.Bind(set, orderDetailInfo, DAHelper.Param("UPDATED_BY", pubParasInfo.UserID)));
        }

        #endregion

        private static DbParameter[] Key(string orderID, string lineID)
        {
            // Convert.ToInt32 gives 0 for a null line ID and throws on non-numeric text.
            return new DbParameter[] { DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", Convert.ToInt32(lineID)) };
        }

        private static DbParameter[] Clone(DbParameter[] ps)
        {
            // Builds a new parameter for each one with the same name and value, leaving the
            // originals untouched.
            return Array.ConvertAll(ps, p => (DbParameter)DAHelper.Param(p.ParameterName, p.Value));
        }

        /// <summary>
        /// Sets the assignments on one line.
        /// </summary>
        private static void Set(DataBase dataBase, DbTransaction tran, string whLoginID, string orderID, string lineID, string assignments, params DbParameter[] ps)
        {
            List<DbParameter> all = new List<DbParameter>(ps);
            all.AddRange(Key(orderID, lineID));
            // The caller's parameters come first, then ORDER_ID and LINE_ID from Key. Every
            // assignment list gets UPDATED_DATE = LOCALTIMESTAMP and the unaliased key filter.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}ORDER_DETAIL SET ", whLoginID) + assignments + ", UPDATED_DATE = LOCALTIMESTAMP" + SQL_LINE, all.ToArray());
        }

        private static List<OrderDetailInfo> List(DataBase dataBase, DbTransaction tran, string whLoginID, string where, params DbParameter[] ps)
        {
            // where is appended right after the OD alias, so it must start with a space and name
            // columns through OD.
            return DAHelper.ToList<OrderDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + where, ps));
        }
    }
}
