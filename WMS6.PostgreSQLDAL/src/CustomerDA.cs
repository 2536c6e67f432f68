/*
 * Reads and writes customer rows in each warehouse's CUSTOMER table and checks a user's rights to
 * a customer in the shared sysadm.USER_CUSTOMER table. Each check or read has a plain overload
 * that passes a null DataBase and transaction, an overload that runs on the caller's DataBase and
 * transaction, and an overload that takes a DbConnection and forwards the transaction with a new
 * DataBase. Inserts, updates and deletes take a list of warehouse prefixes and repeat the
 * statement in each one, returning the total rows affected.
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
    /// 客户 (CUSTOMER); a user's rights are the rows of sysadm.USER_CUSTOMER
    /// </summary>
    public class CustomerDA : ICustomerDA
    {
        private const string SQL_SELECT = "SELECT C.* FROM {0}CUSTOMER C";
        /// <summary>
        /// Built from SQL_SELECT at compile time, so both carry the {0} slot that string.Format
        /// fills with the warehouse prefix.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE C.CUSTOMER_ID = @CUSTOMER_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the database clock (LOCALTIMESTAMP), not from
        /// the entity, so both get the insert time.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CUSTOMER (ADDRESS, B_ADDRESS, B_CITY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_ZIP, CITY, COMPANY, CONTACT1, CONTACT2, COUNTRY, COUNTRY_CODE, CREATED_BY, CREATED_DATE, CUSTOMER_ID, DESCRIPTION, EMAIL1, EMAIL2, FAX1, FAX2, IS_ACTIVE, PHONE1, PHONE2, REMARK, STATE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VAT, ZIP) VALUES (@ADDRESS, @B_ADDRESS, @B_CITY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_ZIP, @CITY, @COMPANY, @CONTACT1, @CONTACT2, @COUNTRY, @COUNTRY_CODE, @CREATED_BY, LOCALTIMESTAMP, @CUSTOMER_ID, @DESCRIPTION, @EMAIL1, @EMAIL2, @FAX1, @FAX2, @IS_ACTIVE, @PHONE1, @PHONE2, @REMARK, @STATE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VAT, @ZIP)";
        /// <summary>
        /// CREATED_BY and CREATED_DATE are left out of SET, so an update keeps the original
        /// creation details and only refreshes UPDATED_BY and UPDATED_DATE.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CUSTOMER SET ADDRESS = @ADDRESS, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_ZIP = @B_ZIP, CITY = @CITY, COMPANY = @COMPANY, CONTACT1 = @CONTACT1, CONTACT2 = @CONTACT2, COUNTRY = @COUNTRY, COUNTRY_CODE = @COUNTRY_CODE, DESCRIPTION = @DESCRIPTION, EMAIL1 = @EMAIL1, EMAIL2 = @EMAIL2, FAX1 = @FAX1, FAX2 = @FAX2, IS_ACTIVE = @IS_ACTIVE, PHONE1 = @PHONE1, PHONE2 = @PHONE2, REMARK = @REMARK, STATE = @STATE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VAT = @VAT, ZIP = @ZIP WHERE CUSTOMER_ID = @CUSTOMER_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CUSTOMER WHERE CUSTOMER_ID = @CUSTOMER_ID";

        public bool CheckAuthorizationCustomerIDUserID(string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return CheckAuthorizationCustomerIDUserID((DataBase)null, null, customerID, whLoginID, pubParasInfo);
        }

        public bool CheckAuthorizationCustomerIDUserID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The rights table is always sysadm.USER_CUSTOMER and whLoginID is not used, so rights
            // apply across warehouses; true only when a row links this user to this customer.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_CUSTOMER WHERE USER_ID = @USER_ID AND CUSTOMER_ID = @CUSTOMER_ID", DAHelper.Param("USER_ID", pubParasInfo.UserID), DAHelper.Param("CUSTOMER_ID", customerID));
        }

        public bool CheckAuthorizationCustomerIDUserID(DbConnection conn, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return CheckAuthorizationCustomerIDUserID(new DataBase(), tran, customerID, whLoginID, pubParasInfo);
        }

        public bool CheckCustomerIDUnique(string customerID, string whLoginID)
        {
            return CheckCustomerIDUnique((DataBase)null, null, customerID, whLoginID);
        }

        public bool CheckCustomerIDUnique(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID)
        {
            // Returns true when a customer with this ID already exists in the warehouse, so
            // callers refuse a new ID when this comes back true.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CUSTOMER_ID", customerID));
        }

        public bool CheckCustomerIDUnique(DbConnection conn, DbTransaction tran, string customerID, string whLoginID)
        {
            return CheckCustomerIDUnique(new DataBase(), tran, customerID, whLoginID);
        }

        public int DeleteCustomer(DataBase dataBase, DbTransaction tran, List<string> customerIDs, List<string> dataBaseID)
        {
            int count = 0;
            // Runs one DELETE per warehouse per ID: two warehouses and three IDs give six
            // statements, and the result is the total rows removed across all of them.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < customerIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("CUSTOMER_ID", customerIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllCustomer(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Reads every customer of the warehouse with no paging or filter.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY C.CUSTOMER_ID");
        }

        public CustomerInfo GetCustomerByID(string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetCustomerByID(null, null, customerID, whLoginID, pubParasInfo);
        }

        public CustomerInfo GetCustomerByID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<CustomerInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CUSTOMER_ID", customerID)));
        }

        public DataSet GetCustomerByQueryList(List<string> sqlWhere, CustomerQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The where-fragments are joined onto the C alias, and Page orders by C.CUSTOMER_ID
            // while it adds the paging from queryEntity.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "C.CUSTOMER_ID"));
        }

        public CustomerInfo GetCustomerWebServiceByID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same by-ID query as GetCustomerByID, but only on the caller's DataBase and
            // transaction.
            return DAHelper.First<CustomerInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CUSTOMER_ID", customerID)));
        }

        public int InsertCustomer(DataBase dataBase, DbTransaction tran, CustomerInfo customerInfo, List<string> dataBaseID)
        {
            int count = 0;
            // The same entity is written into each listed warehouse, so one call keeps the
            // customer alike across them; the count is summed over all warehouses.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, customerInfo));
            }
            return count;
        }

        public int UpdateCustomer(DataBase dataBase, DbTransaction tran, CustomerInfo customerInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Bind reads the parameter names from the formatted text, so every @ column in
                // SQL_UPDATE, including the @CUSTOMER_ID key, is taken from customerInfo.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, customerInfo));
            }
            return count;
        }
    }
}
