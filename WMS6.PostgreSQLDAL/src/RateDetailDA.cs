/*
 * Reads and writes RATE_DETAIL, the charge lines of a rate, keyed by RATE_ID and LINE_ID, in the
 * schema whose prefix whLoginID supplies. SQL_INSERT and SQL_UPDATE cover every column, including
 * the two sets of numbered STC_ and CUC_ columns, each with ten FROM, TO and RATE values, and the
 * whole entity is bound to them. Lookups and deletes compare LINE_ID in its text form, which lets
 * callers pass line numbers as strings. Overloads without a DataBase and a DbTransaction delegate
 * with null for both.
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
    /// 费率明细 (RATE_DETAIL): the charge lines of a rate.
    /// </summary>
    public class RateDetailDA : IRateDetailDA
    {
        /// <summary>
        /// The table is aliased to its own name so that where-fragments and the paging sort can use
        /// RATE_DETAIL.column.
        /// </summary>
        private const string SQL_SELECT = "SELECT RATE_DETAIL.* FROM {0}RATE_DETAIL RATE_DETAIL";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the server clock; CREATED_BY and UPDATED_BY come
        /// from the bound entity, like every other column.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}RATE_DETAIL (BILLING_ENTITY, BILLING_OBJECT, CARRY_MODE, CHARGE_MODE, CHARGE_PER_UNIT, CHARGE_UNIT, CREATED_BY, CREATED_DATE, CUC_FROM01, CUC_FROM02, CUC_FROM03, CUC_FROM04, CUC_FROM05, CUC_FROM06, CUC_FROM07, CUC_FROM08, CUC_FROM09, CUC_FROM10, CUC_RATE01, CUC_RATE02, CUC_RATE03, CUC_RATE04, CUC_RATE05, CUC_RATE06, CUC_RATE07, CUC_RATE08, CUC_RATE09, CUC_RATE10, CUC_TO01, CUC_TO02, CUC_TO03, CUC_TO04, CUC_TO05, CUC_TO06, CUC_TO07, CUC_TO08, CUC_TO09, CUC_TO10, DESCR, DIST_MATCHED_MODE, DUE_FROM_TO, FIXED_RATE, IS_ACTIVE, LINE_ID, MAX_CHARGE, MIN_CHARGE, RATE_ID, RATE_TYPE, STC_FROM01, STC_FROM02, STC_FROM03, STC_FROM04, STC_FROM05, STC_FROM06, STC_FROM07, STC_FROM08, STC_FROM09, STC_FROM10, STC_RATE01, STC_RATE02, STC_RATE03, STC_RATE04, STC_RATE05, STC_RATE06, STC_RATE07, STC_RATE08, STC_RATE09, STC_RATE10, STC_TO01, STC_TO02, STC_TO03, STC_TO04, STC_TO05, STC_TO06, STC_TO07, STC_TO08, STC_TO09, STC_TO10, UPDATED_BY, UPDATED_DATE) VALUES (@BILLING_ENTITY, @BILLING_OBJECT, @CARRY_MODE, @CHARGE_MODE, @CHARGE_PER_UNIT, @CHARGE_UNIT, @CREATED_BY, LOCALTIMESTAMP, @CUC_FROM01, @CUC_FROM02, @CUC_FROM03, @CUC_FROM04, @CUC_FROM05, @CUC_FROM06, @CUC_FROM07, @CUC_FROM08, @CUC_FROM09, @CUC_FROM10, @CUC_RATE01, @CUC_RATE02, @CUC_RATE03, @CUC_RATE04, @CUC_RATE05, @CUC_RATE06, @CUC_RATE07, @CUC_RATE08, @CUC_RATE09, @CUC_RATE10, @CUC_TO01, @CUC_TO02, @CUC_TO03, @CUC_TO04, @CUC_TO05, @CUC_TO06, @CUC_TO07, @CUC_TO08, @CUC_TO09, @CUC_TO10, @DESCR, @DIST_MATCHED_MODE, @DUE_FROM_TO, @FIXED_RATE, @IS_ACTIVE, @LINE_ID, @MAX_CHARGE, @MIN_CHARGE, @RATE_ID, @RATE_TYPE, @STC_FROM01, @STC_FROM02, @STC_FROM03, @STC_FROM04, @STC_FROM05, @STC_FROM06, @STC_FROM07, @STC_FROM08, @STC_FROM09, @STC_FROM10, @STC_RATE01, @STC_RATE02, @STC_RATE03, @STC_RATE04, @STC_RATE05, @STC_RATE06, @STC_RATE07, @STC_RATE08, @STC_RATE09, @STC_RATE10, @STC_TO01, @STC_TO02, @STC_TO03, @STC_TO04, @STC_TO05, @STC_TO06, @STC_TO07, @STC_TO08, @STC_TO09, @STC_TO10, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Rewrites every non-key column of one line. RATE_ID and LINE_ID only select the row, and
        /// CREATED_BY and CREATED_DATE are never touched, so they keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}RATE_DETAIL SET BILLING_ENTITY = @BILLING_ENTITY, BILLING_OBJECT = @BILLING_OBJECT, CARRY_MODE = @CARRY_MODE, CHARGE_MODE = @CHARGE_MODE, CHARGE_PER_UNIT = @CHARGE_PER_UNIT, CHARGE_UNIT = @CHARGE_UNIT, CUC_FROM01 = @CUC_FROM01, CUC_FROM02 = @CUC_FROM02, CUC_FROM03 = @CUC_FROM03, CUC_FROM04 = @CUC_FROM04, CUC_FROM05 = @CUC_FROM05, CUC_FROM06 = @CUC_FROM06, CUC_FROM07 = @CUC_FROM07, CUC_FROM08 = @CUC_FROM08, CUC_FROM09 = @CUC_FROM09, CUC_FROM10 = @CUC_FROM10, CUC_RATE01 = @CUC_RATE01, CUC_RATE02 = @CUC_RATE02, CUC_RATE03 = @CUC_RATE03, CUC_RATE04 = @CUC_RATE04, CUC_RATE05 = @CUC_RATE05, CUC_RATE06 = @CUC_RATE06, CUC_RATE07 = @CUC_RATE07, CUC_RATE08 = @CUC_RATE08, CUC_RATE09 = @CUC_RATE09, CUC_RATE10 = @CUC_RATE10, CUC_TO01 = @CUC_TO01, CUC_TO02 = @CUC_TO02, CUC_TO03 = @CUC_TO03, CUC_TO04 = @CUC_TO04, CUC_TO05 = @CUC_TO05, CUC_TO06 = @CUC_TO06, CUC_TO07 = @CUC_TO07, CUC_TO08 = @CUC_TO08, CUC_TO09 = @CUC_TO09, CUC_TO10 = @CUC_TO10, DESCR = @DESCR, DIST_MATCHED_MODE = @DIST_MATCHED_MODE, DUE_FROM_TO = @DUE_FROM_TO, FIXED_RATE = @FIXED_RATE, IS_ACTIVE = @IS_ACTIVE, MAX_CHARGE = @MAX_CHARGE, MIN_CHARGE = @MIN_CHARGE, RATE_TYPE = @RATE_TYPE, STC_FROM01 = @STC_FROM01, STC_FROM02 = @STC_FROM02, STC_FROM03 = @STC_FROM03, STC_FROM04 = @STC_FROM04, STC_FROM05 = @STC_FROM05, STC_FROM06 = @STC_FROM06, STC_FROM07 = @STC_FROM07, STC_FROM08 = @STC_FROM08, STC_FROM09 = @STC_FROM09, STC_FROM10 = @STC_FROM10, STC_RATE01 = @STC_RATE01, STC_RATE02 = @STC_RATE02, STC_RATE03 = @STC_RATE03, STC_RATE04 = @STC_RATE04, STC_RATE05 = @STC_RATE05, STC_RATE06 = @STC_RATE06, STC_RATE07 = @STC_RATE07, STC_RATE08 = @STC_RATE08, STC_RATE09 = @STC_RATE09, STC_RATE10 = @STC_RATE10, STC_TO01 = @STC_TO01, STC_TO02 = @STC_TO02, STC_TO03 = @STC_TO03, STC_TO04 = @STC_TO04, STC_TO05 = @STC_TO05, STC_TO06 = @STC_TO06, STC_TO07 = @STC_TO07, STC_TO08 = @STC_TO08, STC_TO09 = @STC_TO09, STC_TO10 = @STC_TO10, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RATE_ID = @RATE_ID AND LINE_ID = @LINE_ID";

        public int DeleteRateDetail(DataBase dataBase, DbTransaction tran, string strRateID, string whLoginID)
        {
            // Removes every line of the one rate and returns the count that Execute reports.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}RATE_DETAIL WHERE RATE_ID = @RATE_ID", whLoginID), DAHelper.Param("RATE_ID", strRateID));
        }

        public int DeleteRateDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> subId, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("RATE_ID", mainID) };
            string sql = string.Format("DELETE FROM {0}RATE_DETAIL WHERE RATE_ID = @RATE_ID AND LINE_ID::TEXT IN {1}", whLoginID, DAHelper.InList(subId, ps, "LINE"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllRateDetail(string whLoginID)
        {
            // Ordered by rate and then by line, so the lines of one rate come back together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY RATE_DETAIL.RATE_ID, RATE_DETAIL.LINE_ID");
        }

        /// <summary>
        /// The lines of a rate (the callers name the rate ID rateType).
        /// </summary>
        public List<RateDetailInfo> GetRateDetailByID(string rateType, string whLoginID)
        {
            // Returns every line of the rate in line order; a rate with no lines gives an empty
            // list.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RATE_DETAIL.RATE_ID = @RATE_ID ORDER BY RATE_DETAIL.LINE_ID";
            return DAHelper.ToList<RateDetailInfo>(DAHelper.Query(sql, DAHelper.Param("RATE_ID", rateType)));
        }

        /// <summary>
        /// pubParasInfo is ignored; this behaves exactly like the two-argument overload.
        /// </summary>
        public List<RateDetailInfo> GetRateDetailByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetRateDetailByID(id, whLoginID);
        }

        public RateDetailInfo GetRateDetailByID(string mainID, string subID, string whLoginID)
        {
            // Delegates with null database and transaction.
            return GetRateDetailByID(null, null, mainID, subID, whLoginID);
        }

        public RateDetailInfo GetRateDetailByID(DataBase dataBase, DbTransaction tran, string rateID, string lineID, string whLoginID)
        {
            // LINE_ID goes through the same text cast as the line delete, so lineID must be the
            // exact text of the stored number.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE RATE_DETAIL.RATE_ID = @RATE_ID AND RATE_DETAIL.LINE_ID::TEXT = @LINE_ID";
            return DAHelper.First<RateDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("RATE_ID", rateID), DAHelper.Param("LINE_ID", lineID)));
        }

        public DataSet GetRateDetailByQueryList(List<string> sqlWhere, RateQueryEntity rateQueryEntity, string whLoginID)
        {
            // The default sort, rate then line, keeps a rate's lines together across pages when
            // the query entity names no sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), rateQueryEntity, "RATE_DETAIL.RATE_ID, RATE_DETAIL.LINE_ID"));
        }

        public int InsertRateDetail(RateDetailInfo rateDetailInfo, string whLoginID)
        {
            // Delegates with null database and transaction.
            return InsertRateDetail(null, null, rateDetailInfo, whLoginID);
        }

        public int InsertRateDetail(DataBase dataBase, DbTransaction tran, RateDetailInfo rateDetailInfo, string whLoginID)
        {
            // The schema prefix is filled in first, so the statement text given to Bind is the
            // same text that is executed.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, rateDetailInfo));
        }

        public int UpdateRateDetail(DataBase dataBase, DbTransaction tran, RateDetailInfo rateDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Matches on RATE_ID and LINE_ID, so neither value is changed by an update. A line
            // that does not exist leaves the table unchanged, and the returned count shows that.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, rateDetailInfo));
        }
    }
}
