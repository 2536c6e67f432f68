/*
 * Reads and writes BILLING_ENTITY rows under a whLoginID table prefix, and checks user rights
 * against sysadm.USER_BILLINGENTITY. The checks and the by-ID lookup come in overloads. The
 * overload without a database passes nulls, and the DbConnection overload forwards to the DataBase
 * overload with a new DataBase and the same transaction, so the query text lives only in the
 * DataBase overload. Insert, update and delete repeat their statement once for each prefix in
 * dataBaseID.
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
    /// 费用实体 (BILLING_ENTITY); a user's rights are the rows of sysadm.USER_BILLINGENTITY
    /// </summary>
    public class BillingEntityDA : IBillingEntityDA
    {
        private const string SQL_SELECT = "SELECT B.* FROM {0}BILLING_ENTITY B";
        /// <summary>
        /// This constant is built at compile time from SQL_SELECT, so it still holds the {0}
        /// placeholder and must be formatted with whLoginID like the others.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE B.BILLING_ENTITY_ID = @BILLING_ENTITY_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE both take LOCALTIMESTAMP, so a new row shows the same
        /// created and updated time.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BILLING_ENTITY (ADDRESS, B_ADDRESS, B_CITY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_ZIP, BILLING_ENTITY_ID, CITY, COMPANY, CONTACT1, CONTACT2, COUNTRY, COUNTRY_CODE, CREATED_BY, CREATED_DATE, DESCRIPTION, EMAIL1, EMAIL2, FAX1, FAX2, IS_ACTIVE, PHONE1, PHONE2, REMARK, STATE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VAT, ZIP) VALUES (@ADDRESS, @B_ADDRESS, @B_CITY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_ZIP, @BILLING_ENTITY_ID, @CITY, @COMPANY, @CONTACT1, @CONTACT2, @COUNTRY, @COUNTRY_CODE, @CREATED_BY, LOCALTIMESTAMP, @DESCRIPTION, @EMAIL1, @EMAIL2, @FAX1, @FAX2, @IS_ACTIVE, @PHONE1, @PHONE2, @REMARK, @STATE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VAT, @ZIP)";
        /// <summary>
        /// Every column except BILLING_ENTITY_ID, CREATED_BY and CREATED_DATE is set from the
        /// entity, so the entity has to carry the full current values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BILLING_ENTITY SET ADDRESS = @ADDRESS, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_ZIP = @B_ZIP, CITY = @CITY, COMPANY = @COMPANY, CONTACT1 = @CONTACT1, CONTACT2 = @CONTACT2, COUNTRY = @COUNTRY, COUNTRY_CODE = @COUNTRY_CODE, DESCRIPTION = @DESCRIPTION, EMAIL1 = @EMAIL1, EMAIL2 = @EMAIL2, FAX1 = @FAX1, FAX2 = @FAX2, IS_ACTIVE = @IS_ACTIVE, PHONE1 = @PHONE1, PHONE2 = @PHONE2, REMARK = @REMARK, STATE = @STATE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VAT = @VAT, ZIP = @ZIP WHERE BILLING_ENTITY_ID = @BILLING_ENTITY_ID";
        private const string SQL_DELETE = "DELETE FROM {0}BILLING_ENTITY WHERE BILLING_ENTITY_ID = @BILLING_ENTITY_ID";

        public bool CheckAuthorizationBillingEntityUserID(string billingEntityID, PubParasInfo pubParasInfo, string whLoginID)
        {
            // The cast selects the DataBase overload. An uncast null would fit both the DataBase
            // and the DbConnection parameter, and the call would be ambiguous.
            return CheckAuthorizationBillingEntityUserID((DataBase)null, null, billingEntityID, pubParasInfo, whLoginID);
        }

        public bool CheckAuthorizationBillingEntityUserID(DataBase dataBase, DbTransaction tran, string billingEntityID, PubParasInfo pubParasInfo, string whLoginID)
        {
            // The table uses the fixed sysadm prefix instead of whLoginID, so rights are looked up
            // in one table whatever the prefix. The user comes from pubParasInfo.UserID.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_BILLINGENTITY WHERE USER_ID = @USER_ID AND BILLINGENTITY_ID = @BILLINGENTITY_ID", DAHelper.Param("USER_ID", pubParasInfo.UserID), DAHelper.Param("BILLINGENTITY_ID", billingEntityID));
        }

        public bool CheckAuthorizationBillingEntityUserID(DbConnection conn, DbTransaction tran, string billingEntityID, PubParasInfo pubParasInfo, string whLoginID)
        {
            return CheckAuthorizationBillingEntityUserID(new DataBase(), tran, billingEntityID, pubParasInfo, whLoginID);
        }

        public bool CheckBillingEntityIDUnique(string billingEntityID, string whLoginID)
        {
            return CheckBillingEntityIDUnique((DataBase)null, null, billingEntityID, whLoginID);
        }

        public bool CheckBillingEntityIDUnique(DataBase dataBase, DbTransaction tran, string billingEntityID, string whLoginID)
        {
            // This runs the by-ID select through Exists, so it returns true when a row with this
            // ID is already present.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("BILLING_ENTITY_ID", billingEntityID));
        }

        public bool CheckBillingEntityIDUnique(DbConnection conn, DbTransaction tran, string billingEntityID, string whLoginID)
        {
            return CheckBillingEntityIDUnique(new DataBase(), tran, billingEntityID, whLoginID);
        }

        public int DeleteBillingEntity(List<string> billingEntityIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Each ID is deleted under each prefix, so two prefixes and three IDs run six
                // DELETEs. Unlike insert and update, no DataBase or transaction is passed.
                for (int i = 0; i < billingEntityIDs.Count; i++)
                {
                    count += DAHelper.Execute(null, null, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("BILLING_ENTITY_ID", billingEntityIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllBillingEntity(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY B.BILLING_ENTITY_ID");
        }

        public BillingEntityInfo GetBillingEntityByID(string billingEntityID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetBillingEntityByID(null, null, billingEntityID, whLoginID, pubParasInfo);
        }

        public BillingEntityInfo GetBillingEntityByID(DataBase dataBase, DbTransaction tran, string billingEntityID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<BillingEntityInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("BILLING_ENTITY_ID", billingEntityID)));
        }

        public DataSet GetBillingEntityByQueryList(List<string> sqlWhere, BillingEntityQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "B.BILLING_ENTITY_ID"));
        }

        public int InsertBillingEntity(DataBase dataBase, DbTransaction tran, BillingEntityInfo billingEntityInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // The same entity, with the same BILLING_ENTITY_ID, is inserted once for each
                // prefix, and the result sums what Execute returns.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, billingEntityInfo));
            }
            return count;
        }

        public int UpdateBillingEntity(DataBase dataBase, DbTransaction tran, BillingEntityInfo billingEntityInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Each prefix gets the same update. A prefix that has no row with that
                // BILLING_ENTITY_ID changes nothing there.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, billingEntityInfo));
            }
            return count;
        }
    }
}
