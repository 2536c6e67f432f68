/*
 * Accesses SALES_ORDER rows for one warehouse login prefix per call. The public overloads funnel
 * into methods taking a DataBase and a DbTransaction. The DbConnection overloads pass a new
 * DataBase together with the caller's transaction, and the plain overloads pass nulls. Inserts and
 * updates bind every column from the SalesOrderInfo.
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
    /// 销售订单 (SALES_ORDER). The DbConnection overloads run on the caller's transaction.
    /// </summary>
    public class SalesOrderDA : ISalesOrderDA
    {
        private const string SQL_SELECT = "SELECT SO.* FROM {0}SALES_ORDER SO";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are LOCALTIMESTAMP, so the time of the insert is stored
        /// whatever the object holds.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SALES_ORDER (ACTUAL_SHIP_DATE, B_ADDRESS, B_CITY, B_COMPANY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_VAT, B_ZIP, BILL_TO_ID, C_ADDRESS, C_CITY, C_COMPANY, C_CONTACT1, C_CONTACT2, C_COUNTRY, C_COUNTRY_CODE, C_EMAIL1, C_EMAIL2, C_FAX1, C_FAX2, C_PHONE1, C_PHONE2, C_PROV, C_VAT, C_ZIP, CARRIER_ADDRESS, CARRIER_CITY, CARRIER_COUNTRY, CARRIER_COUNTRY_CODE, CARRIER_ID, CARRIER_NAME, CARRIER_PHONE, CARRIER_PROV, CARRIER_ZIP, CONSIGNEE_ID, CONTAINER_QTY, CONTAINER_TYPE, COUNTRY_DESTINATION, COUNTRY_OF_ORIGIN, CREATED_BY, CREATED_DATE, DELIVERY_DATE, DELIVERY_DATE2, DELIVERY_PLACE, DEPARTURE_DATE, DISCHARGE_PLACE, DOOR, DRIVER_NAME, EXTERN_ORDER_ID, EXTERNAL_LOAD_ID, INCO_TERMS, IS_ACTIVE, LOAD_ID, OPEN_QTY, ORDER_DATE, ORDER_ID, OWNER_ID, PAYMENT_TERM, PRIORITY, PRO_NUMBER, REMARK, REMARK2, REQUESTED_DELIVERY_DATE, ROUTE, STAGE, STATUS, STOP, SUBMITTED_BY, SUBMITTED_DATE, TRAILER_NUMBER, TRAILER_OWNER, TRANSPORTATION_MODE, TRANSPORTATION_SERVICE, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, WH_ID) VALUES (@ACTUAL_SHIP_DATE, @B_ADDRESS, @B_CITY, @B_COMPANY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_VAT, @B_ZIP, @BILL_TO_ID, @C_ADDRESS, @C_CITY, @C_COMPANY, @C_CONTACT1, @C_CONTACT2, @C_COUNTRY, @C_COUNTRY_CODE, @C_EMAIL1, @C_EMAIL2, @C_FAX1, @C_FAX2, @C_PHONE1, @C_PHONE2, @C_PROV, @C_VAT, @C_ZIP, @CARRIER_ADDRESS, @CARRIER_CITY, @CARRIER_COUNTRY, @CARRIER_COUNTRY_CODE, @CARRIER_ID, @CARRIER_NAME, @CARRIER_PHONE, @CARRIER_PROV, @CARRIER_ZIP, @CONSIGNEE_ID, @CONTAINER_QTY, @CONTAINER_TYPE, @COUNTRY_DESTINATION, @COUNTRY_OF_ORIGIN, @CREATED_BY, LOCALTIMESTAMP, @DELIVERY_DATE, @DELIVERY_DATE2, @DELIVERY_PLACE, @DEPARTURE_DATE, @DISCHARGE_PLACE, @DOOR, @DRIVER_NAME, @EXTERN_ORDER_ID, @EXTERNAL_LOAD_ID, @INCO_TERMS, @IS_ACTIVE, @LOAD_ID, @OPEN_QTY, @ORDER_DATE, @ORDER_ID, @OWNER_ID, @PAYMENT_TERM, @PRIORITY, @PRO_NUMBER, @REMARK, @REMARK2, @REQUESTED_DELIVERY_DATE, @ROUTE, @STAGE, @STATUS, @STOP, @SUBMITTED_BY, @SUBMITTED_DATE, @TRAILER_NUMBER, @TRAILER_OWNER, @TRANSPORTATION_MODE, @TRANSPORTATION_SERVICE, @TYPE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID)";
        /// <summary>
        /// Writes every column except ORDER_ID, CREATED_BY and CREATED_DATE. With no COALESCE, null
        /// values on the object overwrite stored ones, and UPDATED_DATE is always the current time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SALES_ORDER SET ACTUAL_SHIP_DATE = @ACTUAL_SHIP_DATE, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_COMPANY = @B_COMPANY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_VAT = @B_VAT, B_ZIP = @B_ZIP, BILL_TO_ID = @BILL_TO_ID, C_ADDRESS = @C_ADDRESS, C_CITY = @C_CITY, C_COMPANY = @C_COMPANY, C_CONTACT1 = @C_CONTACT1, C_CONTACT2 = @C_CONTACT2, C_COUNTRY = @C_COUNTRY, C_COUNTRY_CODE = @C_COUNTRY_CODE, C_EMAIL1 = @C_EMAIL1, C_EMAIL2 = @C_EMAIL2, C_FAX1 = @C_FAX1, C_FAX2 = @C_FAX2, C_PHONE1 = @C_PHONE1, C_PHONE2 = @C_PHONE2, C_PROV = @C_PROV, C_VAT = @C_VAT, C_ZIP = @C_ZIP, CARRIER_ADDRESS = @CARRIER_ADDRESS, CARRIER_CITY = @CARRIER_CITY, CARRIER_COUNTRY = @CARRIER_COUNTRY, CARRIER_COUNTRY_CODE = @CARRIER_COUNTRY_CODE, CARRIER_ID = @CARRIER_ID, CARRIER_NAME = @CARRIER_NAME, CARRIER_PHONE = @CARRIER_PHONE, CARRIER_PROV = @CARRIER_PROV, CARRIER_ZIP = @CARRIER_ZIP, CONSIGNEE_ID = @CONSIGNEE_ID, CONTAINER_QTY = @CONTAINER_QTY, CONTAINER_TYPE = @CONTAINER_TYPE, COUNTRY_DESTINATION = @COUNTRY_DESTINATION, COUNTRY_OF_ORIGIN = @COUNTRY_OF_ORIGIN, DELIVERY_DATE = @DELIVERY_DATE, DELIVERY_DATE2 = @DELIVERY_DATE2, DELIVERY_PLACE = @DELIVERY_PLACE, DEPARTURE_DATE = @DEPARTURE_DATE, DISCHARGE_PLACE = @DISCHARGE_PLACE, DOOR = @DOOR, DRIVER_NAME = @DRIVER_NAME, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, EXTERNAL_LOAD_ID = @EXTERNAL_LOAD_ID, INCO_TERMS = @INCO_TERMS, IS_ACTIVE = @IS_ACTIVE, LOAD_ID = @LOAD_ID, OPEN_QTY = @OPEN_QTY, ORDER_DATE = @ORDER_DATE, OWNER_ID = @OWNER_ID, PAYMENT_TERM = @PAYMENT_TERM, PRIORITY = @PRIORITY, PRO_NUMBER = @PRO_NUMBER, REMARK = @REMARK, REMARK2 = @REMARK2, REQUESTED_DELIVERY_DATE = @REQUESTED_DELIVERY_DATE, ROUTE = @ROUTE, STAGE = @STAGE, STATUS = @STATUS, STOP = @STOP, SUBMITTED_BY = @SUBMITTED_BY, SUBMITTED_DATE = @SUBMITTED_DATE, TRAILER_NUMBER = @TRAILER_NUMBER, TRAILER_OWNER = @TRAILER_OWNER, TRANSPORTATION_MODE = @TRANSPORTATION_MODE, TRANSPORTATION_SERVICE = @TRANSPORTATION_SERVICE, TYPE = @TYPE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID WHERE ORDER_ID = @ORDER_ID";
        /// <summary>
        /// Changes only the status and the update stamp.
        /// </summary>
        private const string SQL_STATUS = "UPDATE {0}SALES_ORDER SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID";

        public bool CheckSalesOrderIDUnique(string referenceNum, string whLoginID)
        {
            // The (DataBase) cast picks the DataBase overload; a bare null would match the
            // DbConnection overload too and not compile.
            return CheckSalesOrderIDUnique((DataBase)null, null, referenceNum, whLoginID);
        }

        public bool CheckSalesOrderIDUnique(DataBase dataBase, DbTransaction tran, string referenceNum, string whLoginID)
        {
            // Returns true when an order with this ORDER_ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}SALES_ORDER WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("ORDER_ID", referenceNum));
        }

        public bool CheckSalesOrderIDUnique(DbConnection conn, DbTransaction tran, string orderID, string whLoginID)
        {
            return CheckSalesOrderIDUnique(new DataBase(), tran, orderID, whLoginID);
        }

        public int DeleteSalesOrder(DbConnection conn, DbTransaction tran, List<string> orderID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList names its parameters with the ORDER_ID prefix and adds them to ps.
            string sql = string.Format("DELETE FROM {0}SALES_ORDER WHERE ORDER_ID IN {1}", whLoginID, DAHelper.InList(orderID, ps, "ORDER_ID"));
            return DAHelper.Execute(new DataBase(), tran, sql, ps.ToArray());
        }

        public SalesOrderInfo GetSalesOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Forwards with null DataBase and transaction to the private lookup.
            return GetSalesOrderByID(null, null, orderID, whLoginID);
        }

        public SalesOrderInfo GetSalesOrderByID(DbConnection conn, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetSalesOrderByID(new DataBase(), tran, orderID, whLoginID);
        }

        private SalesOrderInfo GetSalesOrderByID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            // Returns the first matching row mapped to SalesOrderInfo.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SO.ORDER_ID = @ORDER_ID";
            return DAHelper.First<SalesOrderInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public DataSet GetSalesOrderByQueryList(List<string> queryConditionList, SalesOrderQueryEntity salesOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Paged in descending ORDER_ID order.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryConditionList), salesOrderQueryEntity, "SO.ORDER_ID DESC"));
        }

        public int InsertSalesOrder(DbConnection conn, DbTransaction tran, SalesOrderInfo salesOrderInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Bind receives the formatted text and fills its parameters from salesOrderInfo.
            return DAHelper.Execute(new DataBase(), tran, sql, DAHelper.Bind(sql, salesOrderInfo));
        }

        public int UpdateSalesOrder(DbConnection conn, DbTransaction tran, SalesOrderInfo salesOrderInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(new DataBase(), tran, sql, DAHelper.Bind(sql, salesOrderInfo));
        }

        public void UpdateSalesOrderStatus(string orderID, string status, string userID, string whLoginID)
        {
            // The cast picks the DataBase overload for the same reason as in
            // CheckSalesOrderIDUnique.
            UpdateSalesOrderStatus((DataBase)null, null, orderID, status, userID, whLoginID);
        }

        public void UpdateSalesOrderStatus(DataBase dataBase, DbTransaction tran, string referenceNum, string salesOrderStatus, string userID, string whLoginID)
        {
            // referenceNum is matched against ORDER_ID, and userID is stored in UPDATED_BY.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID), DAHelper.Param("STATUS", salesOrderStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", referenceNum));
        }

        public void UpdateSalesOrderStatus(DbConnection conn, DbTransaction tran, string orderID, string status, string userID, string whLoginID)
        {
            UpdateSalesOrderStatus(new DataBase(), tran, orderID, status, userID, whLoginID);
        }

        public void UpdateSalesOrderSubmitted(string orderID, string userID, string whLoginID)
        {
            // The one @USER_ID fills both SUBMITTED_BY and UPDATED_BY, and both dates take the
            // current time.
            DAHelper.Execute(null, null, string.Format("UPDATE {0}SALES_ORDER SET SUBMITTED_BY = @USER_ID, SUBMITTED_DATE = LOCALTIMESTAMP, UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID", whLoginID),
                DAHelper.Param("USER_ID", userID), DAHelper.Param("ORDER_ID", orderID));
        }
    }
}
