/*
 * Maintains vendor rows, kept once per warehouse prefix. Insert, update and delete take a list of
 * prefixes (dataBaseID), repeat the same statement under each and sum the affected-row counts.
 * Reads and existence checks use the single whLoginID prefix, and every lookup by ID runs the same
 * SELECT and keeps the first row through DAHelper.First. A user's right to a vendor is checked
 * against sysadm.USER_VENDOR. Methods with a DataBase and DbTransaction can run inside the
 * caller's transaction, and the short overloads that delegate pass null for both.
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
    /// 供应商 (VENDOR); a user's rights are the rows of sysadm.USER_VENDOR
    /// </summary>
    public class VendorDA : IVendorDA
    {
        private const string SQL_SELECT = "SELECT V.* FROM {0}VENDOR V";
        /// <summary>
        /// Built from SQL_SELECT at compile time, so it still carries the {0} prefix slot that
        /// string.Format fills.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE V.VENDOR_ID = @VENDOR_ID";
        /// <summary>
        /// Both dates come from LOCALTIMESTAMP; every other column is a parameter bound from
        /// vendorInfo.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}VENDOR (ADDRESS, B_ADDRESS, B_CITY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_ZIP, CITY, COMPANY, CONTACT1, CONTACT2, COUNTRY, COUNTRY_CODE, CREATED_BY, CREATED_DATE, DESCRIPTION, EMAIL1, EMAIL2, FAX1, FAX2, IS_ACTIVE, PHONE1, PHONE2, REMARK, STATE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VAT, VENDOR_ID, ZIP) VALUES (@ADDRESS, @B_ADDRESS, @B_CITY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_ZIP, @CITY, @COMPANY, @CONTACT1, @CONTACT2, @COUNTRY, @COUNTRY_CODE, @CREATED_BY, LOCALTIMESTAMP, @DESCRIPTION, @EMAIL1, @EMAIL2, @FAX1, @FAX2, @IS_ACTIVE, @PHONE1, @PHONE2, @REMARK, @STATE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VAT, @VENDOR_ID, @ZIP)";
        /// <summary>
        /// Leaves CREATED_BY and CREATED_DATE unchanged and keys on VENDOR_ID, which is not itself
        /// updated.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}VENDOR SET ADDRESS = @ADDRESS, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_ZIP = @B_ZIP, CITY = @CITY, COMPANY = @COMPANY, CONTACT1 = @CONTACT1, CONTACT2 = @CONTACT2, COUNTRY = @COUNTRY, COUNTRY_CODE = @COUNTRY_CODE, DESCRIPTION = @DESCRIPTION, EMAIL1 = @EMAIL1, EMAIL2 = @EMAIL2, FAX1 = @FAX1, FAX2 = @FAX2, IS_ACTIVE = @IS_ACTIVE, PHONE1 = @PHONE1, PHONE2 = @PHONE2, REMARK = @REMARK, STATE = @STATE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VAT = @VAT, ZIP = @ZIP WHERE VENDOR_ID = @VENDOR_ID";
        private const string SQL_DELETE = "DELETE FROM {0}VENDOR WHERE VENDOR_ID = @VENDOR_ID";

        public bool CheckAuthorizationVendorIDUserID(string vendorID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return CheckAuthorizationVendorIDUserID(null, null, vendorID, whLoginID, pubParasInfo);
        }

        public bool CheckAuthorizationVendorIDUserID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The rights table is named with its schema, sysadm, so the result is the same
            // whatever whLoginID is given. pubParasInfo must not be null, because its UserID is
            // read.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_VENDOR WHERE USER_ID = @USER_ID AND VENDOR_ID = @VENDOR_ID", DAHelper.Param("USER_ID", pubParasInfo.UserID), DAHelper.Param("VENDOR_ID", vendorID));
        }

        public bool CheckVendorIDUnique(string vendorID, string whLoginID)
        {
            return CheckVendorIDUnique(null, null, vendorID, whLoginID);
        }

        public bool CheckVendorIDUnique(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID)
        {
            // True when the vendor already exists under the prefix.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("VENDOR_ID", vendorID));
        }

        public int DeleteVendor(DataBase dataBase, DbTransaction tran, List<string> vendorIDs, List<string> dataBaseID)
        {
            int count = 0;
            // Runs one DELETE per prefix and vendor and returns the total. Example: 2 prefixes and
            // 3 vendors present in both run 6 statements and return 6; empty lists run nothing and
            // return 0.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < vendorIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("VENDOR_ID", vendorIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllVendor(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns every vendor of the prefix, sorted by ID, with no paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY V.VENDOR_ID");
        }

        public VendorInfo GetVendorByID(string vendorID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates to the five-argument overload with a null database and transaction.
            return GetVendorByID(null, null, vendorID, whLoginID, pubParasInfo);
        }

        public VendorInfo GetVendorByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID)
        {
            return DAHelper.First<VendorInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("VENDOR_ID", vendorID)));
        }

        public VendorInfo GetVendorByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<VendorInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("VENDOR_ID", vendorID)));
        }

        public DataSet GetVendorByQueryList(List<string> sqlWhere, VendorQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where joins sqlWhere into the WHERE clause, and DAHelper.Page pages the
            // result with V.VENDOR_ID as the sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "V.VENDOR_ID"));
        }

        public VendorInfo GetVendorWebServiceByID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same lookup by ID as GetVendorByID.
            return DAHelper.First<VendorInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("VENDOR_ID", vendorID)));
        }

        public int InsertVendor(DataBase dataBase, DbTransaction tran, VendorInfo vendorInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Each prefix gets its own insert of the same vendorInfo. If one throws, the loop
                // stops, and earlier prefixes keep their rows unless the caller's transaction is
                // rolled back.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, vendorInfo));
            }
            return count;
        }

        public int UpdateVendor(DataBase dataBase, DbTransaction tran, VendorInfo vendorInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The total is the sum of rows changed in each prefix; a prefix without this
                // vendor adds 0.
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, vendorInfo));
            }
            return count;
        }
    }
}
