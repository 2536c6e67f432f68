/*
 * Stores the carrier choice and weight-based prices for each province, city and county in
 * DISTRIBUTION_RANGE, always working with a single whLoginID prefix rather than a list. Single
 * rows are read and deleted by their integer ROW_ID, which callers pass as text. Updates match on
 * the province, city and county triple instead. GetDistributionRangeInfoByShipping picks the most
 * specific range for a shipping address.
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
    /// 配送范围 (DISTRIBUTION_RANGE): the carrier of a province, city and county; a row's ID is its ROW_ID
    /// </summary>
    public class DistributionRangeDA : IDistributionRangeDA
    {
        private const string SQL_SELECT = "SELECT DR.* FROM {0}DISTRIBUTION_RANGE DR";
        /// <summary>
        /// ROW_ID, CREATED_DATE and IS_ACTIVE are not listed, so their values are left to the
        /// table. UPDATED_DATE is set from LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DISTRIBUTION_RANGE (ALTERNATE_CARRIER_ID, CARRIER_ID, CITY, CONTINUOUS_WEIGHT, CONTINUOUS_WEIGHT_PRICE, COUNTIES, CREATED_BY, INITIAL_WEIGHT, INITIAL_WEIGHT_PRICE, PROVINCE, UPDATED_BY, UPDATED_DATE) VALUES (@ALTERNATE_CARRIER_ID, @CARRIER_ID, @CITY, @CONTINUOUS_WEIGHT, @CONTINUOUS_WEIGHT_PRICE, @COUNTIES, @CREATED_BY, @INITIAL_WEIGHT, @INITIAL_WEIGHT_PRICE, @PROVINCE, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Matches on the location triple rather than ROW_ID, so every row with the same province,
        /// city and county is updated together. A null COUNTIES matches nothing, because = with
        /// null is never true.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DISTRIBUTION_RANGE SET ALTERNATE_CARRIER_ID = @ALTERNATE_CARRIER_ID, CARRIER_ID = @CARRIER_ID, CONTINUOUS_WEIGHT = @CONTINUOUS_WEIGHT, CONTINUOUS_WEIGHT_PRICE = @CONTINUOUS_WEIGHT_PRICE, INITIAL_WEIGHT = @INITIAL_WEIGHT, INITIAL_WEIGHT_PRICE = @INITIAL_WEIGHT_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PROVINCE = @PROVINCE AND CITY = @CITY AND COUNTIES = @COUNTIES";

        public int DeleteDistributionRange(DataBase dataBase, DbTransaction tran, List<string> distributionRangeIDs, string whLoginID)
        {
            int count = 0;
            foreach (string id in distributionRangeIDs)
            {
                // The id is cast to INTEGER in SQL, so text that is not a whole number makes the
                // statement fail in the database. One delete runs per id, and the counts are
                // summed.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DISTRIBUTION_RANGE WHERE ROW_ID = CAST(@ROW_ID AS INTEGER)", whLoginID), DAHelper.Param("ROW_ID", id));
            }
            return count;
        }

        public DataSet GetAllDistributionRange(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DR.ROW_ID");
        }

        public DistributionRangeInfo GetDistributionRangeByID(string distributionRangeID, string whLoginID)
        {
            // Uses the same cast as the delete: the id text is compared as an integer ROW_ID.
            return DAHelper.First<DistributionRangeInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE DR.ROW_ID = CAST(@ROW_ID AS INTEGER)", DAHelper.Param("ROW_ID", distributionRangeID)));
        }

        public DataSet GetDistributionRangeByQueryList(List<string> sqlWhere, DistributionRangeQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "DR.ROW_ID"));
        }

        public DistributionRangeInfo GetDistributionRangeInfoByShipping(DataBase dataBase, DbTransaction tran, string cCity, string cCounties, string cProv, string whLoginID)
        {
            // Accepts a row for the exact county, or a row whose county is null or empty, which
            // stands for the whole city. Sorting DESC NULLS LAST with LIMIT 1 prefers the named
            // county: for county X, the rows 'X' and '' sort 'X' first, because '' is the lowest
            // string, and a null county sorts last. A null cCounties can match only the blank
            // rows.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DR.PROVINCE = @PROVINCE AND DR.CITY = @CITY AND (DR.COUNTIES = @COUNTIES OR COALESCE(DR.COUNTIES, '') = '') ORDER BY DR.COUNTIES DESC NULLS LAST LIMIT 1";
            return DAHelper.First<DistributionRangeInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PROVINCE", cProv), DAHelper.Param("CITY", cCity), DAHelper.Param("COUNTIES", cCounties)));
        }

        public int InsertDistributionRange(DataBase dataBase, DbTransaction tran, DistributionRangeInfo distributionRangeInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Runs once under the single prefix and returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, distributionRangeInfo));
        }

        public int UpdateDistributionRange(DistributionRangeInfo distributionRangeInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Runs outside any caller transaction and updates every row that matches the triple.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, distributionRangeInfo));
        }
    }
}
