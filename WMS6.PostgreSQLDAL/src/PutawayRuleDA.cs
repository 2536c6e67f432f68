/*
 * Reads and writes putaway rule headers in PUTAWAY_RULE, with SQL texts whose {0} is filled by a
 * warehouse prefix. Reads target one prefix. Writes go through Write, which formats the text per
 * prefix, asks a callback for that text's parameters and adds up the rows. Insert and update bind
 * from the entity through DAHelper.Bind. Delete binds one array of IDs and matches it with ANY.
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
    /// 上架规则 (PUTAWAY_RULE)
    /// </summary>
    public class PutawayRuleDA : IPutawayRuleDA
    {
        private const string SQL_SELECT = "SELECT PR.* FROM {0}PUTAWAY_RULE PR";
        private const string SQL_KEY = " WHERE PR.PUTAWAY_RULE_ID = @ID";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE falls back to the server's LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PUTAWAY_RULE (WH_ID, PUTAWAY_RULE_ID, DESCR, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @PUTAWAY_RULE_ID, @DESCR, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// The key appears only in WHERE, and CREATED_BY and CREATED_DATE are left unchanged.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PUTAWAY_RULE SET WH_ID = @WH_ID, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE PUTAWAY_RULE_ID = @PUTAWAY_RULE_ID";
        /// <summary>
        /// One array parameter matches all IDs, so each prefix runs a single statement whatever the
        /// ID count.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}PUTAWAY_RULE WHERE PUTAWAY_RULE_ID = ANY(@IDS)";

        #region IPutawayRuleDA

        public bool CheckPutawayRuleIDUnique(DataBase dataBase, DbTransaction tran, string putawayRuleID, string whLoginID)
        {
            // The two constants are joined before Format, so {0} is still filled. True means the
            // rule ID exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", putawayRuleID));
        }

        public int DeletePutawayRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The callback ignores the text and builds a new array parameter each time Write calls
            // it, once per prefix.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllPutawayRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PR.PUTAWAY_RULE_ID");
        }

        public PutawayRuleInfo GetPutawayRuleByID(string putawayRuleID, string whLoginID)
        {
            return DAHelper.First<PutawayRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", putawayRuleID)));
        }

        public PutawayRuleInfo GetPutawayRuleByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            return DAHelper.First<PutawayRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", id)));
        }

        public DataSet GetPutawayRuleByQueryList(List<string> sqlQuery, PutawayRuleQueryEntity putawayRuleQueryInfo, string whLoginID)
        {
            // Paged through the query entity and sorted by rule ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlQuery), putawayRuleQueryInfo, "PR.PUTAWAY_RULE_ID"));
        }

        public int InsertPutawayRule(DataBase dataBase, DbTransaction tran, PutawayRuleInfo putawayRuleInfo, List<string> dataBaseID)
        {
            // Binds against each prefix's formatted text.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, putawayRuleInfo));
        }

        public int UpdatePutawayRule(PutawayRuleInfo putawayRuleInfo, List<string> dataBaseID)
        {
            // Runs without a connection or transaction, passing null for both.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, putawayRuleInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // An empty prefix list runs nothing and returns 0.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
