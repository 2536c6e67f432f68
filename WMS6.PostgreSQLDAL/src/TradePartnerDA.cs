/*
 * Reads and writes trade partner records in the OWNER table, whatever their TYPE. Reads take one
 * warehouse login ID for the {0} slot. Insert, update and delete take a list of login IDs, run
 * once for each and return the total of affected rows. Insert and update bind a whole
 * TradePartnerInfo against long fixed column lists. Adding a column therefore means editing both
 * SQL_INSERT and SQL_UPDATE.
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
    /// 贸易伙伴 (OWNER): trade partners of every TYPE
    /// </summary>
    public class TradePartnerDA : ITradePartnerDA
    {
        /// <summary>
        /// The table gets the alias OWNER, so appended conditions and the ordering refer to
        /// OWNER.&lt;column&gt;.
        /// </summary>
        private const string SQL_SELECT = "SELECT OWNER.* FROM {0}OWNER OWNER";
        /// <summary>
        /// Joined at compile time; the {0} slot from SQL_SELECT is still there, and each caller
        /// fills it.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE OWNER.OWNER_ID = @OWNER_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are set from LOCALTIMESTAMP rather than bound, so dates on
        /// the info are not used here. Every other column takes the @ parameter of the same name.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}OWNER (ADDRESS, ASN_ALPHA_PREFIX, ASN_REFER01, ASN_REFER02, ASN_REFER03, ASN_REFER04, ASN_REFER05, ASN_TO_LOT_ATTR01, ASN_TO_LOT_ATTR02, ASN_TO_LOT_ATTR03, ASN_TO_LOT_ATTR04, ASN_TO_LOT_ATTR05, B_ADDRESS, B_CITY, B_CONTACT1, B_CONTACT2, B_COUNTRY, B_COUNTRY_CODE, B_EMAIL1, B_EMAIL2, B_FAX1, B_FAX2, B_PHONE1, B_PHONE2, B_STATE, B_ZIP, CALCULATE_PUTAWAY_LOCATION, CITY, COMPANY, CONTACT1, CONTACT2, COUNTRY, COUNTRY_CODE, CREATED_BY, CREATED_DATE, DEFAULT_ALLOCATE_RULE_ID, DEFAULT_CARTON_GROUP, DEFAULT_LOT_TEMPLATE_ID, DEFAULT_PACK_ID, DEFAULT_PREALLOCATE_RULE_ID, DEFAULT_PUTAWAY_RULE_ID, DEFAULT_QC_LOC, DEFAULT_QC_LOC_OUT, DEFAULT_RETURNS_LOC, DEFAULT_ROTATION_RULE_ID, DESCRIPTION, EMAIL1, EMAIL2, FAX1, FAX2, FINANCE_LOGISTICAL_CALC_BY, FINANCE_LOGISTICAL_CTRL, IS_ACTIVE, IS_ASNREFER_TO_LOT01, IS_ASNREFER_TO_LOT02, IS_ASNREFER_TO_LOT03, IS_ASNREFER_TO_LOT04, IS_ASNREFER_TO_LOT05, IS_REQUIRED_EXTERNAL_ID, OWNER_ID, PHONE1, PHONE2, PO_ALPHA_PREFIX, RECEIPT_VALIDATION_ID, REMARK, STATE, TYPE, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE, VAT, ZIP) VALUES (@ADDRESS, @ASN_ALPHA_PREFIX, @ASN_REFER01, @ASN_REFER02, @ASN_REFER03, @ASN_REFER04, @ASN_REFER05, @ASN_TO_LOT_ATTR01, @ASN_TO_LOT_ATTR02, @ASN_TO_LOT_ATTR03, @ASN_TO_LOT_ATTR04, @ASN_TO_LOT_ATTR05, @B_ADDRESS, @B_CITY, @B_CONTACT1, @B_CONTACT2, @B_COUNTRY, @B_COUNTRY_CODE, @B_EMAIL1, @B_EMAIL2, @B_FAX1, @B_FAX2, @B_PHONE1, @B_PHONE2, @B_STATE, @B_ZIP, @CALCULATE_PUTAWAY_LOCATION, @CITY, @COMPANY, @CONTACT1, @CONTACT2, @COUNTRY, @COUNTRY_CODE, @CREATED_BY, LOCALTIMESTAMP, @DEFAULT_ALLOCATE_RULE_ID, @DEFAULT_CARTON_GROUP, @DEFAULT_LOT_TEMPLATE_ID, @DEFAULT_PACK_ID, @DEFAULT_PREALLOCATE_RULE_ID, @DEFAULT_PUTAWAY_RULE_ID, @DEFAULT_QC_LOC, @DEFAULT_QC_LOC_OUT, @DEFAULT_RETURNS_LOC, @DEFAULT_ROTATION_RULE_ID, @DESCRIPTION, @EMAIL1, @EMAIL2, @FAX1, @FAX2, @FINANCE_LOGISTICAL_CALC_BY, @FINANCE_LOGISTICAL_CTRL, @IS_ACTIVE, @IS_ASNREFER_TO_LOT01, @IS_ASNREFER_TO_LOT02, @IS_ASNREFER_TO_LOT03, @IS_ASNREFER_TO_LOT04, @IS_ASNREFER_TO_LOT05, @IS_REQUIRED_EXTERNAL_ID, @OWNER_ID, @PHONE1, @PHONE2, @PO_ALPHA_PREFIX, @RECEIPT_VALIDATION_ID, @REMARK, @STATE, @TYPE, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP, @VAT, @ZIP)";
        /// <summary>
        /// Sets every column except OWNER_ID, CREATED_BY and CREATED_DATE. OWNER_ID is only the
        /// match key, so an owner's ID cannot be changed through this statement. UPDATED_DATE
        /// always comes from the server clock.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}OWNER SET ADDRESS = @ADDRESS, ASN_ALPHA_PREFIX = @ASN_ALPHA_PREFIX, ASN_REFER01 = @ASN_REFER01, ASN_REFER02 = @ASN_REFER02, ASN_REFER03 = @ASN_REFER03, ASN_REFER04 = @ASN_REFER04, ASN_REFER05 = @ASN_REFER05, ASN_TO_LOT_ATTR01 = @ASN_TO_LOT_ATTR01, ASN_TO_LOT_ATTR02 = @ASN_TO_LOT_ATTR02, ASN_TO_LOT_ATTR03 = @ASN_TO_LOT_ATTR03, ASN_TO_LOT_ATTR04 = @ASN_TO_LOT_ATTR04, ASN_TO_LOT_ATTR05 = @ASN_TO_LOT_ATTR05, B_ADDRESS = @B_ADDRESS, B_CITY = @B_CITY, B_CONTACT1 = @B_CONTACT1, B_CONTACT2 = @B_CONTACT2, B_COUNTRY = @B_COUNTRY, B_COUNTRY_CODE = @B_COUNTRY_CODE, B_EMAIL1 = @B_EMAIL1, B_EMAIL2 = @B_EMAIL2, B_FAX1 = @B_FAX1, B_FAX2 = @B_FAX2, B_PHONE1 = @B_PHONE1, B_PHONE2 = @B_PHONE2, B_STATE = @B_STATE, B_ZIP = @B_ZIP, CALCULATE_PUTAWAY_LOCATION = @CALCULATE_PUTAWAY_LOCATION, CITY = @CITY, COMPANY = @COMPANY, CONTACT1 = @CONTACT1, CONTACT2 = @CONTACT2, COUNTRY = @COUNTRY, COUNTRY_CODE = @COUNTRY_CODE, DEFAULT_ALLOCATE_RULE_ID = @DEFAULT_ALLOCATE_RULE_ID, DEFAULT_CARTON_GROUP = @DEFAULT_CARTON_GROUP, DEFAULT_LOT_TEMPLATE_ID = @DEFAULT_LOT_TEMPLATE_ID, DEFAULT_PACK_ID = @DEFAULT_PACK_ID, DEFAULT_PREALLOCATE_RULE_ID = @DEFAULT_PREALLOCATE_RULE_ID, DEFAULT_PUTAWAY_RULE_ID = @DEFAULT_PUTAWAY_RULE_ID, DEFAULT_QC_LOC = @DEFAULT_QC_LOC, DEFAULT_QC_LOC_OUT = @DEFAULT_QC_LOC_OUT, DEFAULT_RETURNS_LOC = @DEFAULT_RETURNS_LOC, DEFAULT_ROTATION_RULE_ID = @DEFAULT_ROTATION_RULE_ID, DESCRIPTION = @DESCRIPTION, EMAIL1 = @EMAIL1, EMAIL2 = @EMAIL2, FAX1 = @FAX1, FAX2 = @FAX2, FINANCE_LOGISTICAL_CALC_BY = @FINANCE_LOGISTICAL_CALC_BY, FINANCE_LOGISTICAL_CTRL = @FINANCE_LOGISTICAL_CTRL, IS_ACTIVE = @IS_ACTIVE, IS_ASNREFER_TO_LOT01 = @IS_ASNREFER_TO_LOT01, IS_ASNREFER_TO_LOT02 = @IS_ASNREFER_TO_LOT02, IS_ASNREFER_TO_LOT03 = @IS_ASNREFER_TO_LOT03, IS_ASNREFER_TO_LOT04 = @IS_ASNREFER_TO_LOT04, IS_ASNREFER_TO_LOT05 = @IS_ASNREFER_TO_LOT05, IS_REQUIRED_EXTERNAL_ID = @IS_REQUIRED_EXTERNAL_ID, PHONE1 = @PHONE1, PHONE2 = @PHONE2, PO_ALPHA_PREFIX = @PO_ALPHA_PREFIX, RECEIPT_VALIDATION_ID = @RECEIPT_VALIDATION_ID, REMARK = @REMARK, STATE = @STATE, TYPE = @TYPE, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VAT = @VAT, ZIP = @ZIP WHERE OWNER_ID = @OWNER_ID";
        /// <summary>
        /// Removes one owner per call; DeleteTradePartner repeats it for each ID and warehouse.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}OWNER WHERE OWNER_ID = @OWNER_ID";

        public bool CheckTradePartnerIDUnique(string tradePartnerID, string whLoginID)
        {
            // Null is passed for database and transaction; the result is DAHelper.Exists over the
            // by-ID select in the one warehouse given.
            return DAHelper.Exists(null, null, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", tradePartnerID));
        }

        public int DeleteTradePartner(DataBase dataBase, DbTransaction tran, List<string> tradePartnerIDs, List<string> dataBaseID)
        {
            int count = 0;
            // The outer loop covers warehouses and the inner loop covers IDs.
            foreach (string whLoginID in dataBaseID)
            {
                // One DELETE per ID per warehouse: 2 warehouses and 3 IDs run 6 statements, and
                // the total falls below 6 when some IDs are not found. An empty ID list or an
                // empty warehouse list runs nothing and returns 0.
                for (int i = 0; i < tradePartnerIDs.Count; i++)
                {
                    // Within one warehouse the formatted text is the same for every ID; only the
                    // OWNER_ID parameter changes.
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("OWNER_ID", tradePartnerIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllTradePartner(string whLoginID, PubParasInfo pubParasInfo)
        {
            // No filter is applied, so partners of every TYPE come back, sorted by OWNER_ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OWNER.OWNER_ID");
        }

        public TradePartnerInfo GetTradePartnerByID(string tradePartnerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates with null passed for database and transaction.
            return GetTradePartnerByID(null, null, tradePartnerID, whLoginID, pubParasInfo);
        }

        public TradePartnerInfo GetTradePartnerByID(DataBase dataBase, DbTransaction tran, string tradePartnerID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Takes the first mapped row of the by-ID select, run in the caller's database and
            // transaction.
            return DAHelper.First<TradePartnerInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("OWNER_ID", tradePartnerID)));
        }

        public DataSet GetTradePartnerByQueryList(List<string> sqlWhere, TradePartnerQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's conditions are appended to the plain select, and OWNER.OWNER_ID is
            // handed to Page as the ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "OWNER.OWNER_ID"));
        }

        public int InsertTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Formatted for this warehouse before Bind sees it, so the parameters are built
                // for the text that is run.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tradePartnerInfo));
            }
            return count;
        }

        public int UpdateTradePartner(DataBase dataBase, DbTransaction tran, TradePartnerInfo tradePartnerInfo, List<string> dataBaseID)
        {
            // Same per-warehouse pattern as the insert; the row counts of all warehouses are added
            // together.
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Bind builds the parameters from the info against this warehouse's UPDATE text.
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, tradePartnerInfo));
            }
            return count;
        }
    }
}
