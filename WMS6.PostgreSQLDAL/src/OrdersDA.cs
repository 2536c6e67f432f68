/*
 * Maps shipment orders between OrdersInfo entities and the warehouse-prefixed ORDERS table, with
 * lookups that also read ORDER_DETAIL, WAVE_DETAIL and RECEIPT_DETAIL. Each template has a {0}
 * slot that string.Format fills with the warehouse prefix, placed directly before the table name.
 * Readers build their text from SQL_SELECT plus a WHERE fragment through List, and First picks the
 * first entity or null. Targeted field updates go through Set, which wraps an assignment list in
 * SQL_SET, adds the ORDER_ID parameter and stamps UPDATED_DATE. Overloads that take neither a
 * DataBase nor a transaction forward null for both to their fuller versions.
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
    /// 发货订单 (ORDERS)
    /// </summary>
    public class OrdersDA : IOrdersDA
    {
        /// <summary>
        /// Aliased O, which every WHERE fragment passed to List uses to qualify its columns.
        /// </summary>
        private const string SQL_SELECT = "SELECT O.* FROM {0}ORDERS O";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are always the database's LOCALTIMESTAMP, whatever dates
        /// the entity carries.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ORDERS (ABNORMAL, ACTUAL_SHIP_DATE, APPT_STATUS, B_ADDRESS, B_CITY, B_COMPANY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_VAT, B_ZIP, BATCH_FLAG, BILL_TO_ID, BUYER_PO, C_ADDRESS, C_CITY, C_COMPANY, C_CONTACT1, C_CONTACT2, C_COUNTIES, C_COUNTRY, C_COUNTRY_CODE, C_EMAIL1, C_EMAIL2, C_FAX1, C_FAX2, C_PHONE1, C_PHONE2, C_PROV, C_VAT, C_ZIP, CARRIER_ADDRESS, CARRIER_CITY, CARRIER_COUNTRY, CARRIER_COUNTRY_CODE, CARRIER_ID, CARRIER_NAME, CARRIER_PHONE, CARRIER_PROV, CARRIER_ZIP, CONSIGNEE_ID, CONTAINER_QTY, CONTAINER_TYPE, CORE_RELEASE_ID, COUNTRY_DESTINATION, COUNTRY_OF_ORIGIN, CREATED_BY, CREATED_DATE, DECLARATIONS_TYPE, DELIVERY_DATE, DELIVERY_DATE2, DELIVERY_PLACE, DEPARTURE_DATE, DEPARTURE_PORT, DEST_WH_DB_ID, DESTINATION_PORT, DISCHARGE_PLACE, DOOR, DRIVER_NAME, ENABLE_PACKING, EXTERN_ORDER_ID, EXTERNAL_LOAD_ID, EXTERNAL_ORDER_ID2, HANDLING, HANDLING_TYPE, INCO_TERMS, INTRANSIT_ID, IS_ACTIVE, IS_COPY, IS_DECLARTION, LOAD_ID, OLD_ORDER_ID, OPEN_QTY, OPERATING_DATE, OPERATOR, ORDER_BREAK, ORDER_DATE, ORDER_GROUP, ORDER_ID, ORDER_VALUE, OWNER_ID, PAYMENT_TERM, PRIORITY, PRO_NUMBER, RECEIPT_ID, REFERENCE_NUM, REMARK, REMARK2, REQUESTED_SHIP_DATE, ROUTE, SHIP_TOGETHER, SORTATION_LOCATION, SPLIT_ORDERS, STAGE, STATUS, STOP, TOTAL_ALLOCATED_QTY, TOTAL_CUBE, TOTAL_EXTENDED_PRICE, TOTAL_GROSS_WGT, TOTAL_NET_WGT, TOTAL_ORIGINAL_QTY, TOTAL_PICKED_QTY, TOTAL_PRE_ALLOCATED_QTY, TOTAL_SHIPPED_QTY, TRADING_PARTNER, TRAILER_NUMBER, TRAILER_OWNER, TRANSPORTATION_MODE, TRANSPORTATION_SERVICE, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATE_SOURCE, UPDATED_BY, UPDATED_DATE, WH_ID) VALUES (@ABNORMAL, @ACTUAL_SHIP_DATE, @APPT_STATUS, @B_ADDRESS, @B_CITY, @B_COMPANY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_VAT, @B_ZIP, @BATCH_FLAG, @BILL_TO_ID, @BUYER_PO, @C_ADDRESS, @C_CITY, @C_COMPANY, @C_CONTACT1, @C_CONTACT2, @C_COUNTIES, @C_COUNTRY, @C_COUNTRY_CODE, @C_EMAIL1, @C_EMAIL2, @C_FAX1, @C_FAX2, @C_PHONE1, @C_PHONE2, @C_PROV, @C_VAT, @C_ZIP, @CARRIER_ADDRESS, @CARRIER_CITY, @CARRIER_COUNTRY, @CARRIER_COUNTRY_CODE, @CARRIER_ID, @CARRIER_NAME, @CARRIER_PHONE, @CARRIER_PROV, @CARRIER_ZIP, @CONSIGNEE_ID, @CONTAINER_QTY, @CONTAINER_TYPE, @CORE_RELEASE_ID, @COUNTRY_DESTINATION, @COUNTRY_OF_ORIGIN, @CREATED_BY, LOCALTIMESTAMP, @DECLARATIONS_TYPE, @DELIVERY_DATE, @DELIVERY_DATE2, @DELIVERY_PLACE, @DEPARTURE_DATE, @DEPARTURE_PORT, @DEST_WH_DB_ID, @DESTINATION_PORT, @DISCHARGE_PLACE, @DOOR, @DRIVER_NAME, @ENABLE_PACKING, @EXTERN_ORDER_ID, @EXTERNAL_LOAD_ID, @EXTERNAL_ORDER_ID2, @HANDLING, @HANDLING_TYPE, @INCO_TERMS, @INTRANSIT_ID, @IS_ACTIVE, @IS_COPY, @IS_DECLARTION, @LOAD_ID, @OLD_ORDER_ID, @OPEN_QTY, @OPERATING_DATE, @OPERATOR, @ORDER_BREAK, @ORDER_DATE, @ORDER_GROUP, @ORDER_ID, @ORDER_VALUE, @OWNER_ID, @PAYMENT_TERM, @PRIORITY, @PRO_NUMBER, @RECEIPT_ID, @REFERENCE_NUM, @REMARK, @REMARK2, @REQUESTED_SHIP_DATE, @ROUTE, @SHIP_TOGETHER, @SORTATION_LOCATION, @SPLIT_ORDERS, @STAGE, @STATUS, @STOP, @TOTAL_ALLOCATED_QTY, @TOTAL_CUBE, @TOTAL_EXTENDED_PRICE, @TOTAL_GROSS_WGT, @TOTAL_NET_WGT, @TOTAL_ORIGINAL_QTY, @TOTAL_PICKED_QTY, @TOTAL_PRE_ALLOCATED_QTY, @TOTAL_SHIPPED_QTY, @TRADING_PARTNER, @TRAILER_NUMBER, @TRAILER_OWNER, @TRANSPORTATION_MODE, @TRANSPORTATION_SERVICE, @TYPE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATE_SOURCE, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID)";
        /// <summary>
        /// Matches on ORDER_ID and rewrites every other listed column with whatever the entity
        /// binds, not only the changed fields. CREATED_BY and CREATED_DATE are not touched, and
        /// UPDATED_DATE is restamped.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ORDERS SET ABNORMAL = @ABNORMAL, ACTUAL_SHIP_DATE = @ACTUAL_SHIP_DATE, APPT_STATUS = @APPT_STATUS, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_COMPANY = @B_COMPANY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_VAT = @B_VAT, B_ZIP = @B_ZIP, BATCH_FLAG = @BATCH_FLAG, BILL_TO_ID = @BILL_TO_ID, BUYER_PO = @BUYER_PO, C_ADDRESS = @C_ADDRESS, C_CITY = @C_CITY, C_COMPANY = @C_COMPANY, C_CONTACT1 = @C_CONTACT1, C_CONTACT2 = @C_CONTACT2, C_COUNTIES = @C_COUNTIES, C_COUNTRY = @C_COUNTRY, C_COUNTRY_CODE = @C_COUNTRY_CODE, C_EMAIL1 = @C_EMAIL1, C_EMAIL2 = @C_EMAIL2, C_FAX1 = @C_FAX1, C_FAX2 = @C_FAX2, C_PHONE1 = @C_PHONE1, C_PHONE2 = @C_PHONE2, C_PROV = @C_PROV, C_VAT = @C_VAT, C_ZIP = @C_ZIP, CARRIER_ADDRESS = @CARRIER_ADDRESS, CARRIER_CITY = @CARRIER_CITY, CARRIER_COUNTRY = @CARRIER_COUNTRY, CARRIER_COUNTRY_CODE = @CARRIER_COUNTRY_CODE, CARRIER_ID = @CARRIER_ID, CARRIER_NAME = @CARRIER_NAME, CARRIER_PHONE = @CARRIER_PHONE, CARRIER_PROV = @CARRIER_PROV, CARRIER_ZIP = @CARRIER_ZIP, CONSIGNEE_ID = @CONSIGNEE_ID, CONTAINER_QTY = @CONTAINER_QTY, CONTAINER_TYPE = @CONTAINER_TYPE, CORE_RELEASE_ID = @CORE_RELEASE_ID, COUNTRY_DESTINATION = @COUNTRY_DESTINATION, COUNTRY_OF_ORIGIN = @COUNTRY_OF_ORIGIN, DECLARATIONS_TYPE = @DECLARATIONS_TYPE, DELIVERY_DATE = @DELIVERY_DATE, DELIVERY_DATE2 = @DELIVERY_DATE2, DELIVERY_PLACE = @DELIVERY_PLACE, DEPARTURE_DATE = @DEPARTURE_DATE, DEPARTURE_PORT = @DEPARTURE_PORT, DEST_WH_DB_ID = @DEST_WH_DB_ID, DESTINATION_PORT = @DESTINATION_PORT, DISCHARGE_PLACE = @DISCHARGE_PLACE, DOOR = @DOOR, DRIVER_NAME = @DRIVER_NAME, ENABLE_PACKING = @ENABLE_PACKING, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, EXTERNAL_LOAD_ID = @EXTERNAL_LOAD_ID, EXTERNAL_ORDER_ID2 = @EXTERNAL_ORDER_ID2, HANDLING = @HANDLING, HANDLING_TYPE = @HANDLING_TYPE, INCO_TERMS = @INCO_TERMS, INTRANSIT_ID = @INTRANSIT_ID, IS_ACTIVE = @IS_ACTIVE, IS_COPY = @IS_COPY, IS_DECLARTION = @IS_DECLARTION, LOAD_ID = @LOAD_ID, OLD_ORDER_ID = @OLD_ORDER_ID, OPEN_QTY = @OPEN_QTY, OPERATING_DATE = @OPERATING_DATE, OPERATOR = @OPERATOR, ORDER_BREAK = @ORDER_BREAK, ORDER_DATE = @ORDER_DATE, ORDER_GROUP = @ORDER_GROUP, ORDER_VALUE = @ORDER_VALUE, OWNER_ID = @OWNER_ID, PAYMENT_TERM = @PAYMENT_TERM, PRIORITY = @PRIORITY, PRO_NUMBER = @PRO_NUMBER, RECEIPT_ID = @RECEIPT_ID, REFERENCE_NUM = @REFERENCE_NUM, REMARK = @REMARK, REMARK2 = @REMARK2, REQUESTED_SHIP_DATE = @REQUESTED_SHIP_DATE, ROUTE = @ROUTE, SHIP_TOGETHER = @SHIP_TOGETHER, SORTATION_LOCATION = @SORTATION_LOCATION, SPLIT_ORDERS = @SPLIT_ORDERS, STAGE = @STAGE, STATUS = @STATUS, STOP = @STOP, TOTAL_ALLOCATED_QTY = @TOTAL_ALLOCATED_QTY, TOTAL_CUBE = @TOTAL_CUBE, TOTAL_EXTENDED_PRICE = @TOTAL_EXTENDED_PRICE, TOTAL_GROSS_WGT = @TOTAL_GROSS_WGT, TOTAL_NET_WGT = @TOTAL_NET_WGT, TOTAL_ORIGINAL_QTY = @TOTAL_ORIGINAL_QTY, TOTAL_PICKED_QTY = @TOTAL_PICKED_QTY, TOTAL_PRE_ALLOCATED_QTY = @TOTAL_PRE_ALLOCATED_QTY, TOTAL_SHIPPED_QTY = @TOTAL_SHIPPED_QTY, TRADING_PARTNER = @TRADING_PARTNER, TRAILER_NUMBER = @TRAILER_NUMBER, TRAILER_OWNER = @TRAILER_OWNER, TRANSPORTATION_MODE = @TRANSPORTATION_MODE, TRANSPORTATION_SERVICE = @TRANSPORTATION_SERVICE, TYPE = @TYPE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATE_SOURCE = @UPDATE_SOURCE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID WHERE ORDER_ID = @ORDER_ID";
        /// <summary>
        /// {1} receives raw assignment text from Set's callers, so it has to hold column
        /// assignments that reference parameters. UPDATED_DATE is appended after it on every call.
        /// </summary>
        private const string SQL_SET = "UPDATE {0}ORDERS SET {1}, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID";
        /// <summary>
        /// The LEFT JOIN keeps an order that has no lines: it still yields one row, with the SUM
        /// columns NULL. Grouping on the order's own columns collapses its lines into one row; for
        /// example, lines with GROSS_WGT 2 and 3 give TOTAL_GROSS_WGT 5.
        /// </summary>
        private const string SQL_WEIGHT = "SELECT O.ORDER_ID, O.STATUS, O.OWNER_ID, SUM(OD.ORIGINAL_QTY) AS TOTAL_ORIGINAL_QTY, SUM(OD.SHIPPED_QTY) AS TOTAL_SHIPPED_QTY, SUM(OD.CUBE) AS TOTAL_CUBE, SUM(OD.NET_WGT) AS TOTAL_NET_WGT, SUM(OD.GROSS_WGT) AS TOTAL_GROSS_WGT"
            + " FROM {0}ORDERS O LEFT JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = @ORDER_ID GROUP BY O.ORDER_ID, O.STATUS, O.OWNER_ID";

        #region Read

        public bool CheckOrdersIDUnique(string orderID, string whLoginID)
        {
            return CheckOrdersIDUnique(null, null, orderID, whLoginID);
        }

        public bool CheckOrdersIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            // SELECT 1 is enough for an existence test; the result is true when an order with this
            // ID exists.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}ORDERS WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("ORDER_ID", orderID));
        }

        public List<string> GetOrderLineIDsByOrderID(string orderID, string whLoginID)
        {
            // Returns the LINE_ID values as strings through Strings, in the database's ordering of
            // LINE_ID; an order with no lines gives an empty list.
            return Strings(DAHelper.Query(string.Format("SELECT LINE_ID FROM {0}ORDER_DETAIL WHERE ORDER_ID = @ORDER_ID ORDER BY LINE_ID", whLoginID), DAHelper.Param("ORDER_ID", orderID)));
        }

        public List<OrdersInfo> GetOrderListByReferenceNumAndType(string referenceNum, string type, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetOrderListByReferenceNumAndType(null, null, referenceNum, type, whLoginID, pubParasInfo);
        }

        public List<OrdersInfo> GetOrderListByReferenceNumAndType(DataBase dataBase, DbTransaction tran, string referenceNum, string type, string whLoginID, PubParasInfo pubParasInfo)
        {
            // REFERENCE_NUM must match exactly, while TYPE is upper-cased on both sides, so so and
            // SO both match.
            return List(dataBase, tran, whLoginID, " WHERE O.REFERENCE_NUM = @REFERENCE_NUM AND UPPER(O.TYPE) = UPPER(@TYPE) ORDER BY O.ORDER_ID", DAHelper.Param("REFERENCE_NUM", referenceNum), DAHelper.Param("TYPE", type));
        }

        public List<OrdersInfo> GetOrdersByReferenceNumAndType(DbConnection conn, DbTransaction tran, string orderID, string type, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Wraps the call in a newly constructed DataBase and keeps the caller's transaction.
            return GetOrderListByReferenceNumAndType(new DataBase(), tran, orderID, type, whLoginID, pubParasInfo);
        }

        /// <summary>
        /// The line statuses of the order, one row each.
        /// </summary>
        public DataSet GetOrderStatusByOrderDetailStatus(string orderID, string whLoginID)
        {
            // Sorted by LINE_ID, so the line statuses come back in a stable order.
            return DAHelper.Query(string.Format("SELECT OD.LINE_ID, OD.STATUS FROM {0}ORDER_DETAIL OD WHERE OD.ORDER_ID = @ORDER_ID ORDER BY OD.LINE_ID", whLoginID), DAHelper.Param("ORDER_ID", orderID));
        }

        /// <summary>
        /// The owner's orders that the order ID names directly or as their core release.
        /// </summary>
        public List<OrdersInfo> GetOrdersByCRID(string orderID, string ownerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // COALESCE(@OWNER_ID, '') = '' turns the owner filter off for a null or empty owner.
            // For example, order O1 with owner "" returns O1 and every order whose CORE_RELEASE_ID
            // is O1, across all owners, sorted by ORDER_ID.
            return List(null, null, whLoginID, " WHERE (O.ORDER_ID = @ORDER_ID OR O.CORE_RELEASE_ID = @ORDER_ID) AND (COALESCE(@OWNER_ID, '') = '' OR O.OWNER_ID = @OWNER_ID) ORDER BY O.ORDER_ID",
                DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("OWNER_ID", ownerID));
        }

        public OrdersInfo GetOrdersByExternalID(string externalID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetOrdersByExternalID(null, null, externalID, whLoginID, pubParasInfo);
        }

        public OrdersInfo GetOrdersByExternalID(DataBase dataBase, DbTransaction tran, string externalID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // When several orders share the external ID, the one with the lowest ORDER_ID is
            // returned; no match gives null.
            return First(List(dataBase, tran, whLoginID, " WHERE O.EXTERN_ORDER_ID = @EXTERN_ORDER_ID ORDER BY O.ORDER_ID", DAHelper.Param("EXTERN_ORDER_ID", externalID)));
        }

        public OrdersInfo GetOrdersByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetOrdersByID(null, null, orderID, whLoginID, pubParasInfo);
        }

        public OrdersInfo GetOrdersByID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // First returns null when no order has this ID.
            return First(List(dataBase, tran, whLoginID, " WHERE O.ORDER_ID = @ORDER_ID", DAHelper.Param("ORDER_ID", orderID)));
        }

        /// <summary>
        /// Orders by the BLL's fragments; WD (the order's waves) is joined for the wave condition; fragments that end in their own ORDER BY (the RF screens) keep it.
        /// </summary>
        public DataSet GetOrdersByQueryList(List<string> lstWhere, OrdersQueryEntity queryBase, string whLoginID, PubParasInfo pubParasInfo)
        {
            // An order in several waves appears once per wave in the join, and DISTINCT O.*
            // collapses those rows back to one. Orders in no wave stay in because of the LEFT
            // JOIN.
            string sql = string.Format("SELECT DISTINCT O.* FROM {0}ORDERS O LEFT JOIN (SELECT DISTINCT WAVE_ID, ORDER_ID FROM {0}WAVE_DETAIL) WD ON WD.ORDER_ID = O.ORDER_ID", whLoginID);
            string where = DAHelper.Where(lstWhere);
            // A case-insensitive test for a sort inside the joined fragments; a fragment ending in
            // ORDER BY O.ORDER_DATE, for example, sets ownSort.
            bool ownSort = where.ToUpperInvariant().Contains("ORDER BY");
            // With ownSort, the query entity and the sort column are both passed as null;
            // otherwise paging uses the entity and sorts by descending ORDER_ID.
            return DAHelper.Query(DAHelper.Page(sql + where, ownSort ? null : queryBase, ownSort ? null : "O.ORDER_ID DESC"));
        }

        public OrdersInfo GetShippingReviewByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns the same row as GetOrdersByID, read outside any caller transaction.
            return GetOrdersByID(orderID, whLoginID, pubParasInfo);
        }

        /// <summary>
        /// The order with its quantities, cube and weights summed from its lines.
        /// </summary>
        public OrdersInfo GetShippingWeightByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Only the columns SQL_WEIGHT selects (ID, status, owner and the five sums) are
            // available to DAHelper.First when it builds the entity.
            return DAHelper.First<OrdersInfo>(DAHelper.Query(string.Format(SQL_WEIGHT, whLoginID), DAHelper.Param("ORDER_ID", orderID)));
        }

        /// <summary>
        /// The unit price and purchase order of the receipt line that brought the lot in.
        /// </summary>
        public DataSet GetUnitPriceAndPoIDByLot4Shipping(DataBase dataBase, DbTransaction tran, string lot, string whLoginID)
        {
            // A lot can arrive on more than one receipt line, so several rows can come back,
            // ordered by RECEIPT_ID.
            return DAHelper.Query(dataBase, tran, string.Format("SELECT RD.UNIT_PRICE, RD.PO_ID FROM {0}RECEIPT_DETAIL RD WHERE RD.TO_LOT = @LOT ORDER BY RD.RECEIPT_ID", whLoginID), DAHelper.Param("LOT", lot));
        }

        #endregion

        #region Write

        public int DeleteOrders(DbConnection conn, DbTransaction tran, List<string> delOrdersList, List<string> dataBaseID)
        {
            // Wraps the call in a new DataBase and keeps the caller's transaction.
            return DeleteOrders(new DataBase(), tran, delOrdersList, dataBaseID);
        }

        public int DeleteOrders(DataBase dataBase, DbTransaction tran, List<string> orderID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // InList is handed this list along with the IDs, and the list's contents become
                // the statement's parameters. A new list per warehouse keeps each statement to its
                // own parameters.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ORDERS WHERE ORDER_ID IN {1}", whLoginID, DAHelper.InList(orderID, ps, "ORDER_ID")), ps.ToArray());
            }
            // Sum over all warehouses; an empty dataBaseID returns 0.
            return count;
        }

        public int InsertOrders(DataBase dataBase, DbTransaction tran, OrdersInfo ordersInfo, string whLoginID)
        {
            // The prefix is formatted in before Bind, so the entity is bound against the exact
            // text that runs.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, ordersInfo));
        }

        public int UpdateOrders(OrdersInfo ordersInfo, string whLoginID)
        {
            return UpdateOrders(null, null, ordersInfo, whLoginID);
        }

        public int UpdateOrders(DataBase dataBase, DbTransaction tran, OrdersInfo ordersInfo, string whLoginID)
        {
            // As in InsertOrders, Bind receives the final text for this warehouse.
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, ordersInfo));
        }

        /// <summary>
        /// Appends the declaration ID to the order's external ID list (comma separated).
        /// </summary>
        public void UpdateExternalOrderIDByDIDcr(string declarationsID, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            UpdateExternalOrderIDByDIDcr(null, null, declarationsID, orderID, whLoginID, pubParasInfo);
        }

        public void UpdateExternalOrderIDByDIDcr(DataBase dataBase, DbTransaction tran, string declarationsID, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // For example, with declaration D2, an EXTERN_ORDER_ID of NULL or '' becomes D2 and D1
            // becomes D1,D2. The ID is appended even when already present, so repeating D1 on D1
            // gives D1,D1. pubParasInfo.UserID is read before Set runs, so a null pubParasInfo
            // throws first.
            Set(dataBase, tran, whLoginID, orderID, "EXTERN_ORDER_ID = CASE WHEN COALESCE(EXTERN_ORDER_ID, '') = '' THEN @DECLARATIONS_ID ELSE EXTERN_ORDER_ID || ',' || @DECLARATIONS_ID END, UPDATED_BY = @UPDATED_BY",
                DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID));
        }

        public void UpdateOrdersExternOrderIDByOrderID(string orderID, string declarationsID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Replaces EXTERN_ORDER_ID outright, instead of appending as
            // UpdateExternalOrderIDByDIDcr does.
            Set(null, null, whLoginID, orderID, "EXTERN_ORDER_ID = @DECLARATIONS_ID, UPDATED_BY = @UPDATED_BY", DAHelper.Param("DECLARATIONS_ID", declarationsID), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID));
        }

        public void UpdateOrderActualShipDateByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string actualShipDate, string userID, string whLoginID)
        {
            // The date travels as text and PostgreSQL casts it to TIMESTAMP, so text it cannot
            // parse fails the statement, while a NULL parameter stays NULL.
            Set(dataBase, tran, whLoginID, orderID, "ACTUAL_SHIP_DATE = CAST(@ACTUAL_SHIP_DATE AS TIMESTAMP), UPDATED_BY = @UPDATED_BY", DAHelper.Param("ACTUAL_SHIP_DATE", actualShipDate), DAHelper.Param("UPDATED_BY", userID));
        }

        public void UpdateOrderBatchFlag(DataBase dataBase, DbTransaction tran, string batchFlag, string orderID, string whLoginID)
        {
            // Only BATCH_FLAG and the UPDATED_DATE stamp from SQL_SET change; UPDATED_BY keeps its
            // old value, and the row count is discarded.
            Set(dataBase, tran, whLoginID, orderID, "BATCH_FLAG = @BATCH_FLAG", DAHelper.Param("BATCH_FLAG", batchFlag));
        }

        public int UpdateOrderCarrierIDByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string carrierID, string userID, string whLoginID)
        {
            return Set(dataBase, tran, whLoginID, orderID, "CARRIER_ID = @CARRIER_ID, UPDATED_BY = @UPDATED_BY", DAHelper.Param("CARRIER_ID", carrierID), DAHelper.Param("UPDATED_BY", userID));
        }

        public int UpdateOrderTracking(DataBase dataBase, DbTransaction tran, string orderIDList, string ordersStatus, string operators, DateTime operatingDate, string abnormal, string handling, string userID, string whLoginID)
        {
            return Set(dataBase, tran, whLoginID, orderIDList, "STATUS = @STATUS, OPERATOR = @OPERATOR, OPERATING_DATE = @OPERATING_DATE, ABNORMAL = @ABNORMAL, HANDLING = @HANDLING, UPDATED_BY = @UPDATED_BY",
                DAHelper.Param("STATUS", ordersStatus), DAHelper.Param("OPERATOR", operators), DAHelper.Param("OPERATING_DATE", operatingDate == DateTime.MinValue ? (object)null : operatingDate),
                DAHelper.Param("ABNORMAL", abnormal), DAHelper.Param("HANDLING", handling), DAHelper.Param("UPDATED_BY", userID));
        }

        public int UpdateOrdersByShippingWeight(OrdersInfo ordersInfo, string whLoginID)
        {
            // The fragment doubles as the text passed to Bind, so the entity is bound against just
            // these four assignments. Set then appends ORDER_ID from ordersInfo.OrderID.
            string set = "TOTAL_CUBE = @TOTAL_CUBE, TOTAL_NET_WGT = @TOTAL_NET_WGT, TOTAL_GROSS_WGT = @TOTAL_GROSS_WGT, UPDATED_BY = @UPDATED_BY";
            return Set(null, null, whLoginID, ordersInfo.OrderID, set, DAHelper.Bind(set, ordersInfo));
        }

        public int UpdateOrdersIsCancel(string orderid, string isCancel, string whLoginID, PubParasInfo pubParasInfo)
        {
            // IS_CANCEL is stored as the given string, with UPDATED_BY taken from pubParasInfo and
            // UPDATED_DATE restamped.
            return Set(null, null, whLoginID, orderid, "IS_CANCEL = @IS_CANCEL, UPDATED_BY = @UPDATED_BY", DAHelper.Param("IS_CANCEL", isCancel), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID));
        }

        public int UpdateOrdersPackingType(string orderID, string packingType, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Same shape as UpdateOrdersIsCancel, here for PACKING_TYPE.
            return Set(null, null, whLoginID, orderID, "PACKING_TYPE = @PACKING_TYPE, UPDATED_BY = @UPDATED_BY", DAHelper.Param("PACKING_TYPE", packingType), DAHelper.Param("UPDATED_BY", pubParasInfo.UserID));
        }

        public int UpdateOrdersStatus(DataBase dataBase, DbTransaction tran, string orderID, string status, string userID, string whLoginID)
        {
            // Writes STATUS exactly as given, with no check of the order's current status or of
            // its lines' statuses.
            return Set(dataBase, tran, whLoginID, orderID, "STATUS = @STATUS, UPDATED_BY = @UPDATED_BY", DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID));
        }

        public int UpdateOrdersStatus(string orderID, string orderStatus, string updatedBy, string whLoginID)
        {
            // Runs outside any caller transaction.
            return UpdateOrdersStatus(null, null, orderID, orderStatus, updatedBy, whLoginID);
        }

        #endregion

        /// <summary>
        /// Sets the assignments on one order.
        /// </summary>
        private static int Set(DataBase dataBase, DbTransaction tran, string whLoginID, string orderID, string assignments, params DbParameter[] ps)
        {
            // ORDER_ID is added after the caller's parameters, so callers must not bind a
            // parameter of that name themselves.
            List<DbParameter> all = new List<DbParameter>(ps) { DAHelper.Param("ORDER_ID", orderID) };
            // The assignments fill {1}; the result is the count DAHelper.Execute returns for this
            // one statement.
            return DAHelper.Execute(dataBase, tran, string.Format(SQL_SET, whLoginID, assignments), all.ToArray());
        }

        private static List<OrdersInfo> List(DataBase dataBase, DbTransaction tran, string whLoginID, string where, params DbParameter[] ps)
        {
            // The where text is appended verbatim, so it has to start with a space, as each "
            // WHERE" fragment in this class does.
            return DAHelper.ToList<OrdersInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + where, ps));
        }

        private static OrdersInfo First(List<OrdersInfo> list)
        {
            // Null for an empty list; otherwise the first element in the query's order.
            return list.Count > 0 ? list[0] : null;
        }

        private static List<string> Strings(DataSet ds)
        {
            List<string> list = new List<string>();
            // Reads only the first column of the first table.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A NULL value arrives as DBNull, whose ToString gives an empty string, so it
                // becomes an empty entry rather than being skipped.
                list.Add(row[0].ToString());
            }
            return list;
        }
    }
}
