/*
 * Records the settings a cycle count release was made with (a quantity limit, request-only and
 * show-quantity flags) and looks up an earlier record with the same settings.
 * CheckCycleCountCriteriaUnique is meant to be called first, so that an existing criteria ID can
 * be used again instead of inserting a duplicate with InsertCycleCountCriteria.
 */
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 循环盘点标准 (CYCLE_COUNT_CRITERIA): the settings a cycle count release was made with.
    /// </summary>
    public class CycleCountCriteriaDA : ICycleCountCriteriaDA
    {
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_CRITERIA (CC_CRITERIA_ID, CREATED_BY, QTY_LESS_THAN, REQUEST_ONLY, SHOW_QTY, UPDATED_BY) VALUES (@CC_CRITERIA_ID, @CREATED_BY, @QTY_LESS_THAN, @REQUEST_ONLY, @SHOW_QTY, @UPDATED_BY)";

        /// <summary>
        /// The criteria with the same settings, or "" when there is none.
        /// </summary>
        public string CheckCycleCountCriteriaUnique(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID)
        {
            // QTY_LESS_THAN uses plain =, so a null limit never matches, while the two flags use
            // IS NOT DISTINCT FROM so that null matches null. When several rows match, ORDER BY
            // with LIMIT 1 picks the lowest ID.
            string sql = string.Format("SELECT CC_CRITERIA_ID FROM {0}CYCLE_COUNT_CRITERIA WHERE QTY_LESS_THAN = @QTY_LESS_THAN AND REQUEST_ONLY IS NOT DISTINCT FROM @REQUEST_ONLY AND SHOW_QTY IS NOT DISTINCT FROM @SHOW_QTY ORDER BY CC_CRITERIA_ID LIMIT 1", whLoginID);
            object id = DAHelper.Scalar(dataBase, tran, sql, DAHelper.Bind(sql, cycleCountCriteriaInfo));
            // When Scalar gives null because no row matched, an empty string is returned, which
            // callers take to mean no matching criteria exists.
            return id == null ? string.Empty : id.ToString();
        }

        public int InsertCycleCountCriteria(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cycleCountCriteriaInfo));
        }
    }
}
