/*
 * Reads and writes ALLOCATE_RULE rows through DAHelper. Every SQL text has a {0} slot that
 * string.Format fills with a warehouse prefix, placed directly in front of the table name. Reads
 * take a single whLoginID prefix. Inserts, updates and deletes take a list of prefixes and go
 * through Write, which runs the statement once per prefix and adds up the counts that
 * DAHelper.Execute returns.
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
    /// 分配规则 (ALLOCATE_RULE)
    /// </summary>
    public class AllocateRuleDA : IAllocateRuleDA
    {
        /// <summary>
        /// SQL_KEY is appended to this text before formatting, so a lookup by ID formats the
        /// combined string once.
        /// </summary>
        private const string SQL_SELECT = "SELECT AR.* FROM {0}ALLOCATE_RULE AR";
        private const string SQL_KEY = " WHERE AR.ALLOCATE_RULE_ID = @ID";
        /// <summary>
        /// When CREATED_DATE or UPDATED_DATE is null, COALESCE falls back to the database's
        /// LOCALTIMESTAMP, so callers may leave these dates unset.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ALLOCATE_RULE (WH_ID, ALLOCATE_RULE_ID, DESCR, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ALLOCATE_RULE_ID, @DESCR, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// ALLOCATE_RULE_ID appears only in the WHERE clause and the CREATED_ columns are not set,
        /// so this update never changes the key or the creation stamp.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ALLOCATE_RULE SET WH_ID = @WH_ID, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ALLOCATE_RULE_ID = @ALLOCATE_RULE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}ALLOCATE_RULE WHERE ALLOCATE_RULE_ID = ANY(@IDS)";

        #region IAllocateRuleDA

        public bool CheckAllocateRuleIDUnique(DataBase dataBase, DbTransaction tran, string allocateRuleID, string whLoginID)
        {
            // Runs the keyed select inside the caller's database and transaction and returns the
            // DAHelper.Exists result for it.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", allocateRuleID));
        }

        public int DeleteAllocateRule(DataBase dataBase, DbTransaction tran, List<string> allocateRuleIDs, List<string> dataBaseID)
        {
            // The lambda ignores the formatted text and binds all IDs as one array; with two
            // prefixes and three matching rows in each, the result is 6.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", allocateRuleIDs.ToArray()) });
        }

        public DataSet GetAllAllocateRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AR.ALLOCATE_RULE_ID");
        }

        public AllocateRuleInfo GetAllocateRuleByID(string allocateRuleID, string whLoginID)
        {
            // Passes null for the database and transaction, unlike the overload below, which uses
            // the caller's.
            return DAHelper.First<AllocateRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", allocateRuleID)));
        }

        public AllocateRuleInfo GetAllocateRuleByID(DataBase dataBase, DbTransaction tran, string allocateRuleID, string whLoginID)
        {
            return DAHelper.First<AllocateRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", allocateRuleID)));
        }

        public DataSet GetAllocateRuleByQueryList(List<string> sqlList, AllocateRuleQueryEntity allocateRuleQueryEntity, string whLoginID)
        {
            // DAHelper.Where joins the caller's conditions onto the plain select, and
            // DAHelper.Page then receives the query entity with AR.ALLOCATE_RULE_ID as the
            // ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlList), allocateRuleQueryEntity, "AR.ALLOCATE_RULE_ID"));
        }

        public int InsertAllocateRule(DataBase dataBase, DbTransaction tran, AllocateRuleInfo allocateRuleInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, allocateRuleInfo));
        }

        public int UpdateAllocateRule(AllocateRuleInfo allocateRuleInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, allocateRuleInfo));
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
                // Formatting happens per prefix, and bind receives the finished text so
                // DAHelper.Bind can build parameters from that text.
                string text = string.Format(sql, whLoginID);
                // An exception from one prefix stops the loop, so the later prefixes are not run.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
