/*
 * Maintains carriers in the CARRIER table and checks a user's access to a carrier through
 * sysadm.USER_CARRIER. Carrier SQL has a {0} slot filled with the whLoginID prefix. Inserts,
 * updates and deletes repeat once per prefix in dataBaseID and sum the affected rows. Each check
 * method has three overloads: the short form and the DbConnection form both forward to the
 * DataBase form, which runs the query.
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
    /// 承运商 (CARRIER); a user's rights are the rows of sysadm.USER_CARRIER
    /// </summary>
    public class CarrierDA : ICarrierDA
    {
        private const string SQL_SELECT = "SELECT C.* FROM {0}CARRIER C";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE C.CARRIER_ID = @CARRIER_ID";
        /// <summary>
        /// Both CREATED_DATE and UPDATED_DATE come from LOCALTIMESTAMP, not from carrierInfo.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CARRIER (ADDRESS, B_ADDRESS, B_CITY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_ZIP, CARRIER_ID, CITY, COMPANY, CONTACT1, CONTACT2, COUNTRY, COUNTRY_CODE, CREATED_BY, CREATED_DATE, DESCRIPTION, EMAIL1, EMAIL2, FAX1, FAX2, IS_ACTIVE, PHONE1, PHONE2, REMARK, STATE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VAT, ZIP) VALUES (@ADDRESS, @B_ADDRESS, @B_CITY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_ZIP, @CARRIER_ID, @CITY, @COMPANY, @CONTACT1, @CONTACT2, @COUNTRY, @COUNTRY_CODE, @CREATED_BY, LOCALTIMESTAMP, @DESCRIPTION, @EMAIL1, @EMAIL2, @FAX1, @FAX2, @IS_ACTIVE, @PHONE1, @PHONE2, @REMARK, @STATE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VAT, @ZIP)";
        /// <summary>
        /// CARRIER_ID, CREATED_BY and CREATED_DATE are left out of the SET list, so the ID and
        /// creation stamp survive an update.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CARRIER SET ADDRESS = @ADDRESS, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_ZIP = @B_ZIP, CITY = @CITY, COMPANY = @COMPANY, CONTACT1 = @CONTACT1, CONTACT2 = @CONTACT2, COUNTRY = @COUNTRY, COUNTRY_CODE = @COUNTRY_CODE, DESCRIPTION = @DESCRIPTION, EMAIL1 = @EMAIL1, EMAIL2 = @EMAIL2, FAX1 = @FAX1, FAX2 = @FAX2, IS_ACTIVE = @IS_ACTIVE, PHONE1 = @PHONE1, PHONE2 = @PHONE2, REMARK = @REMARK, STATE = @STATE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VAT = @VAT, ZIP = @ZIP WHERE CARRIER_ID = @CARRIER_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CARRIER WHERE CARRIER_ID = @CARRIER_ID";

        public bool CheckAuthorizationCarrierUserID(string carrierID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The cast picks the DataBase overload. A bare null would match both the DataBase and
            // the DbConnection overload, and the call would not compile.
            return CheckAuthorizationCarrierUserID((DataBase)null, null, carrierID, whLoginID, pubParasInfo);
        }

        public bool CheckAuthorizationCarrierUserID(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The table name is fixed as sysadm.USER_CARRIER with no {0} slot, so the same table
            // is read whatever whLoginID is. True means the user in pubParasInfo.UserID has a row
            // for this carrier. A null pubParasInfo throws NullReferenceException.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_CARRIER WHERE USER_ID = @USER_ID AND CARRIER_ID = @CARRIER_ID", DAHelper.Param("USER_ID", pubParasInfo.UserID), DAHelper.Param("CARRIER_ID", carrierID));
        }

        public bool CheckAuthorizationCarrierUserID(DbConnection conn, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // A new DataBase() is built and used together with tran for the query.
            return CheckAuthorizationCarrierUserID(new DataBase(), tran, carrierID, whLoginID, pubParasInfo);
        }

        public bool CheckCarrierIDUnique(string carrierID, string whLoginID)
        {
            return CheckCarrierIDUnique((DataBase)null, null, carrierID, whLoginID);
        }

        public bool CheckCarrierIDUnique(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID)
        {
            // True when a carrier with this ID already exists under the prefix, so true means the
            // ID is taken.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CARRIER_ID", carrierID));
        }

        public bool CheckCarrierIDUnique(DbConnection conn, DbTransaction tran, string carrierID, string whLoginID)
        {
            // As in the authorization check, a new DataBase() is paired with tran.
            return CheckCarrierIDUnique(new DataBase(), tran, carrierID, whLoginID);
        }

        public int DeleteCarrier(DataBase dataBase, DbTransaction tran, List<string> carrierIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Every ID is deleted under every prefix. With two prefixes and three IDs, six
                // DELETE statements run, and the count sums their affected rows.
                for (int i = 0; i < carrierIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("CARRIER_ID", carrierIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllCarrier(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY C.CARRIER_ID");
        }

        public CarrierInfo GetCarrierByID(string carrierID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetCarrierByID(null, null, carrierID, whLoginID, pubParasInfo);
        }

        public CarrierInfo GetCarrierByID(DataBase dataBase, DbTransaction tran, string carrierID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<CarrierInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CARRIER_ID", carrierID)));
        }

        public DataSet GetCarrierByQueryList(List<string> sqlWhere, CarrierQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's conditions are appended to the select, and the result is paged in
            // C.CARRIER_ID order.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "C.CARRIER_ID"));
        }

        public int InsertCarrier(DataBase dataBase, DbTransaction tran, CarrierInfo carrierInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // A duplicate CARRIER_ID under any one prefix makes that prefix's insert fail.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, carrierInfo));
            }
            return count;
        }

        public int UpdateCarrier(DataBase dataBase, DbTransaction tran, CarrierInfo carrierInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // A carrier ID missing under one prefix adds 0 for that prefix, while the other
                // prefixes are still updated.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, carrierInfo));
            }
            return count;
        }
    }
}
