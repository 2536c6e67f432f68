/*
 * Reads and writes cycle-count adjustment rules in a warehouse's CYCLE_COUNT_RULE table, putting
 * the warehouse prefix given as whLoginID in place of {0} in each statement. Reads address one
 * warehouse, either inside the caller's transaction or, with no DataBase, on their own through
 * DAHelper. Inserts, updates and deletes go through Write, which repeats the statement for every
 * prefix in the list and adds up the affected rows, so the same rule is written to several
 * warehouses in one call.
 */
using System;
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
    /// 盘点调整规则 (CYCLE_COUNT_RULE)
    /// </summary>
    public class CycleCountRuleDA : ICycleCountRuleDA
    {
        private const string SQL_SELECT = "SELECT CCR.* FROM {0}CYCLE_COUNT_RULE CCR";
        private const string SQL_KEY = " WHERE CCR.CC_ADJ_RULE_ID = @ID";
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_RULE (WH_ID, CC_ADJ_RULE_ID, DESCR, POS_ADJ_LOT, POS_ADJ_PRODUCE_DATE, POS_ADJ_EXPIRY_DATE, POS_ADJ_RECEIPT_DATE, QTY_GTR_ZERO, NEG_ADJ_LOT, NEG_ADJ_PRODUCE_DATE, NEG_ADJ_EXPIRY_DATE, NEG_ADJ_RECEIPT_DATE, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @CC_ADJ_RULE_ID, @DESCR, @POS_ADJ_LOT, @POS_ADJ_PRODUCE_DATE, @POS_ADJ_EXPIRY_DATE, @POS_ADJ_RECEIPT_DATE, @QTY_GTR_ZERO, @NEG_ADJ_LOT, @NEG_ADJ_PRODUCE_DATE, @NEG_ADJ_EXPIRY_DATE, @NEG_ADJ_RECEIPT_DATE, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        private const string SQL_UPDATE = "UPDATE {0}CYCLE_COUNT_RULE SET WH_ID = @WH_ID, DESCR = @DESCR, POS_ADJ_LOT = @POS_ADJ_LOT, POS_ADJ_PRODUCE_DATE = @POS_ADJ_PRODUCE_DATE, POS_ADJ_EXPIRY_DATE = @POS_ADJ_EXPIRY_DATE, POS_ADJ_RECEIPT_DATE = @POS_ADJ_RECEIPT_DATE, QTY_GTR_ZERO = @QTY_GTR_ZERO, NEG_ADJ_LOT = @NEG_ADJ_LOT, NEG_ADJ_PRODUCE_DATE = @NEG_ADJ_PRODUCE_DATE, NEG_ADJ_EXPIRY_DATE = @NEG_ADJ_EXPIRY_DATE, NEG_ADJ_RECEIPT_DATE = @NEG_ADJ_RECEIPT_DATE, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE CC_ADJ_RULE_ID = @CC_ADJ_RULE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CYCLE_COUNT_RULE WHERE CC_ADJ_RULE_ID = ANY(@IDS)";

        #region ICycleCountRuleDA

        public bool CheckCycleCountRuleIDUnique(DataBase dataBase, DbTransaction tran, string ccAdjRuleID, string whLoginID)
        {
            // Returns true when a rule with this ID is already found in the warehouse, false
            // otherwise, because Exists wraps the query in SELECT EXISTS.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", ccAdjRuleID));
        }

        public int DeleteCycleCountRule(DataBase dataBase, DbTransaction tran, List<string> ccAdjRuleIDs, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ccAdjRuleIDs.ToArray()) });
        }

        public DataSet GetAllCycleCountRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CCR.CC_ADJ_RULE_ID");
        }

        public CycleCountRuleInfo GetCycleCountRuleByID(string ccAdjRuleID, string whLoginID)
        {
            // With no DataBase the query runs outside any transaction; First gives null when no
            // rule has the ID.
            return DAHelper.First<CycleCountRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", ccAdjRuleID)));
        }

        public CycleCountRuleInfo GetCycleCountRuleByID(DataBase dataBase, DbTransaction tran, string ccAdjRuleID, string whLoginID)
        {
            return DAHelper.First<CycleCountRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", ccAdjRuleID)));
        }

        public DataSet GetCycleCountRuleByQueryList(List<string> paramList, CycleCountRuleQueryEntity cycleCountRuleQuery, string whLoginID)
        {
            // paramList holds SQL conditions joined with AND; Page sorts by the query's SortField
            // or else by rule ID and, with a positive PageSize, counts pages from 0: PageSize 20
            // and CurrentPage 2 give LIMIT 20 OFFSET 40.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(paramList), cycleCountRuleQuery, "CCR.CC_ADJ_RULE_ID"));
        }

        public int InsertCycleCountRule(DataBase dataBase, DbTransaction tran, CycleCountRuleInfo cycleCountRule, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, cycleCountRule));
        }

        public int UpdateCycleCountRule(DataBase dataBase, DbTransaction tran, CycleCountRuleInfo cycleCountRule, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, cycleCountRule));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                // The prefix goes in first, so the parameters are built from the final text for
                // this warehouse.
                string text = string.Format(sql, whLoginID);
                // Every warehouse runs on the same DataBase and transaction the caller passed in.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            // Sum of rows affected over all warehouses; 0 when the list is empty, since nothing
            // runs.
            return count;
        }
    }
}
