/*
 * Reads and writes delivery orders in a warehouse's DELIVERY_ORDER table, with the warehouse
 * prefix put in for {0}. Reads and the proof-of-delivery update address one warehouse. Insert,
 * update and delete repeat the statement for every prefix in the list and return the sum of
 * affected rows. Parameters come from DAHelper.Bind, which matches each @NAME in the text to the
 * DeliveryOrderInfo property named for that column.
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
    /// 配送单 (DELIVERY_ORDER)
    /// </summary>
    public class DeliveryOrderDA : IDeliveryOrderDA
    {
        /// <summary>
        /// The alias DO is quoted because DO is a reserved word in PostgreSQL, so every filter
        /// refers to it as DO.
        /// </summary>
        private const string SQL_SELECT = "SELECT DO.* FROM {0}DELIVERY_ORDER \"DO\"";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE always take the database's current local time, whatever
        /// the entity holds.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DELIVERY_ORDER (ACTUAL_SHIP_DATE, BILLING_TYPE, C_ADDRESS, C_CONTACT1, C_NAME, C_TEL1, CARRIER_ID, CREATED_BY, CREATED_DATE, CUSTOMER_ID, DELIVERY_LOC_ID, DELIVERY_ORDER_ID, DELIVERY_ORDER_TYPE, DEPARTURE, DESTINATION, DOC_TYPE, END_LOC_ADDR, ENTRUST_DATE, EXPECT_ARRIVAL_DATE, EXTERN_ORDER_ID, EXTERN_ORDER_ID2, IS_ACTIVE, OWNER_ID, PAYMENT_TYPE, PICKUP_LOC_ID, PICKUP_TYPE, RECEIPTED, REQUESTED_SHIP_DATE, START_LOC_ADDR, STATUS, TRANSFER_TYPE, UDF1, UPDATED_BY, UPDATED_DATE) VALUES (@ACTUAL_SHIP_DATE, @BILLING_TYPE, @C_ADDRESS, @C_CONTACT1, @C_NAME, @C_TEL1, @CARRIER_ID, @CREATED_BY, LOCALTIMESTAMP, @CUSTOMER_ID, @DELIVERY_LOC_ID, @DELIVERY_ORDER_ID, @DELIVERY_ORDER_TYPE, @DEPARTURE, @DESTINATION, @DOC_TYPE, @END_LOC_ADDR, @ENTRUST_DATE, @EXPECT_ARRIVAL_DATE, @EXTERN_ORDER_ID, @EXTERN_ORDER_ID2, @IS_ACTIVE, @OWNER_ID, @PAYMENT_TYPE, @PICKUP_LOC_ID, @PICKUP_TYPE, @RECEIPTED, @REQUESTED_SHIP_DATE, @START_LOC_ADDR, @STATUS, @TRANSFER_TYPE, @UDF1, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Leaves CREATED_BY and CREATED_DATE untouched and stamps UPDATED_DATE; the row is found
        /// by the DELIVERY_ORDER_ID taken from the entity.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DELIVERY_ORDER SET ACTUAL_SHIP_DATE = @ACTUAL_SHIP_DATE, BILLING_TYPE = @BILLING_TYPE, C_ADDRESS = @C_ADDRESS, C_CONTACT1 = @C_CONTACT1, C_NAME = @C_NAME, C_TEL1 = @C_TEL1, CARRIER_ID = @CARRIER_ID, CUSTOMER_ID = @CUSTOMER_ID, DELIVERY_LOC_ID = @DELIVERY_LOC_ID, DELIVERY_ORDER_TYPE = @DELIVERY_ORDER_TYPE, DEPARTURE = @DEPARTURE, DESTINATION = @DESTINATION, DOC_TYPE = @DOC_TYPE, END_LOC_ADDR = @END_LOC_ADDR, ENTRUST_DATE = @ENTRUST_DATE, EXPECT_ARRIVAL_DATE = @EXPECT_ARRIVAL_DATE, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, EXTERN_ORDER_ID2 = @EXTERN_ORDER_ID2, IS_ACTIVE = @IS_ACTIVE, OWNER_ID = @OWNER_ID, PAYMENT_TYPE = @PAYMENT_TYPE, PICKUP_LOC_ID = @PICKUP_LOC_ID, PICKUP_TYPE = @PICKUP_TYPE, RECEIPTED = @RECEIPTED, REQUESTED_SHIP_DATE = @REQUESTED_SHIP_DATE, START_LOC_ADDR = @START_LOC_ADDR, STATUS = @STATUS, TRANSFER_TYPE = @TRANSFER_TYPE, UDF1 = @UDF1, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID";
        /// <summary>
        /// Only these columns change, so the entity's other fields have no effect here.
        /// </summary>
        private const string SQL_UPDATE_POD = "UPDATE {0}DELIVERY_ORDER SET STATUS = @STATUS, RECEIPTED = @RECEIPTED, UDF1 = @UDF1, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID";

        public bool CheckDeliveryOrderIDUnique(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string whLoginID)
        {
            // Returns true when an order with the ID is already present, false otherwise.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DELIVERY_ORDER WHERE DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID", whLoginID), DAHelper.Param("DELIVERY_ORDER_ID", deliveryOrderID));
        }

        public int DeleteDeliveryOrder(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A new list is made for each warehouse because InList appends its @ID0 ...
                // parameters to it, and a shared list would keep the previous warehouse's
                // parameters as well.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DELIVERY_ORDER WHERE DELIVERY_ORDER_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDeliveryOrder(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Orders come back with the highest order ID first.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DO.DELIVERY_ORDER_ID DESC");
        }

        public DeliveryOrderInfo GetDeliveryOrderByID(string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // With no DataBase the lookup runs outside any transaction; null when no order has the
            // ID.
            return GetDeliveryOrderByID(null, null, deliveryOrderID, whLoginID, pubParasInfo);
        }

        public DeliveryOrderInfo GetDeliveryOrderByID(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DO.DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID";
            return DAHelper.First<DeliveryOrderInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DELIVERY_ORDER_ID", deliveryOrderID)));
        }

        public DataSet GetDeliveryOrderByQueryList(List<string> querylist, DeliveryOrderQueryEntity deliveryOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Without a SortField, rows are sorted by order ID descending; with PageSize 10 and
            // CurrentPage 0, the query adds LIMIT 10 OFFSET 0.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(querylist), deliveryOrderQueryEntity, "DO.DELIVERY_ORDER_ID DESC"));
        }

        public int InsertDeliveryOrder(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, deliveryOrderInfo, dataBaseID);
        }

        public int UpdateDeliveryOrder(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, deliveryOrderInfo, dataBaseID);
        }

        public int UpdateDeliveryOrder(DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID)
        {
            // With no DataBase or transaction, each warehouse's update runs on its own connection.
            return Write(null, null, SQL_UPDATE, deliveryOrderInfo, dataBaseID);
        }

        /// <summary>
        /// The proof-of-delivery result: status, receipt flag and sign flag (UDF1).
        /// </summary>
        public int UpdateDeliveryOrderPOD(DataBase dataBase, DbTransaction tran, DeliveryOrderInfo deliveryOrderInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE_POD, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, deliveryOrderInfo));
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, DeliveryOrderInfo deliveryOrderInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The prefix goes in first, so Bind scans the final text for this warehouse.
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, deliveryOrderInfo));
            }
            // Sum of rows affected over all warehouses; 0 when the list is empty.
            return count;
        }
    }
}
