/*
 * Reads and writes the detail lines of preallocation rules, each keyed by a rule ID and an integer
 * line number. Every SQL text has {0} before the table name, which is filled with a warehouse
 * prefix. Reads take a single whLoginID. Inserts, updates and deletes go through Write, which runs
 * the same statement once per prefix in dataBaseID and adds up the affected rows. Key turns a rule
 * ID and line text into the @ID and @LINE_ID parameters that the key lookup and the line delete
 * share.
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
    /// 预分配规则明细 (PREALLOCATE_RULE_DETAIL)
    /// </summary>
    public class PreallocateRuleDetailDA : IPreallocateRuleDetailDA
    {
        /// <summary>
        /// The base query. The key or list condition is appended before string.Format runs, so {0}
        /// is replaced once in the joined text.
        /// </summary>
        private const string SQL_SELECT = "SELECT PRD.* FROM {0}PREALLOCATE_RULE_DETAIL PRD";
        /// <summary>
        /// The parameter names match the ones Key builds, so this condition and SQL_DELETE_LINE can
        /// both be bound by Key.
        /// </summary>
        private const string SQL_KEY = " WHERE PRD.PREALLOCATE_RULE_ID = @ID AND PRD.LINE_ID = @LINE_ID";
        private const string SQL_LIST = " WHERE PRD.PREALLOCATE_RULE_ID = @ID ORDER BY PRD.LINE_ID";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE falls back to the server's LOCALTIMESTAMP, so
        /// callers may leave both unset.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PREALLOCATE_RULE_DETAIL (WH_ID, PREALLOCATE_RULE_ID, LINE_ID, UOM_DESCR, PREALLOCATE_STRATEGY, DESCR, STRATEGY_DESCR, UOM_ID, PREALLOCATE_PICK_CODE, PICK_CODE_SQL, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @PREALLOCATE_RULE_ID, @LINE_ID, @UOM_DESCR, @PREALLOCATE_STRATEGY, @DESCR, @STRATEGY_DESCR, @UOM_ID, @PREALLOCATE_PICK_CODE, @PICK_CODE_SQL, @IS_ACTIVE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// PREALLOCATE_RULE_ID and LINE_ID only select the row and are never changed. CREATED_BY
        /// and CREATED_DATE keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PREALLOCATE_RULE_DETAIL SET WH_ID = @WH_ID, UOM_DESCR = @UOM_DESCR, PREALLOCATE_STRATEGY = @PREALLOCATE_STRATEGY, DESCR = @DESCR, STRATEGY_DESCR = @STRATEGY_DESCR, UOM_ID = @UOM_ID, PREALLOCATE_PICK_CODE = @PREALLOCATE_PICK_CODE, PICK_CODE_SQL = @PICK_CODE_SQL, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE PREALLOCATE_RULE_ID = @PREALLOCATE_RULE_ID AND LINE_ID = @LINE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}PREALLOCATE_RULE_DETAIL WHERE PREALLOCATE_RULE_ID = ANY(@IDS)";
        private const string SQL_DELETE_LINE = "DELETE FROM {0}PREALLOCATE_RULE_DETAIL WHERE PREALLOCATE_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region IPreallocateRuleDetailDA

        public bool CheckPreallocateRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string lineID, string whLoginID)
        {
            // DAHelper.Exists runs the full key query, so the answer depends on whether a line
            // with this rule and line number is stored under this prefix.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(preallocateRuleID, lineID));
        }

        public bool CheckPreallocateRuleDetailIDUnique(string preallocateRuleID, string lineID, string whLoginID)
        {
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(preallocateRuleID, lineID));
        }

        public int DeletePreallocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The lambda ignores the formatted text because this delete binds only the array
            // parameter.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public int DeletePreallocateRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID)
        {
            // mainID and subId are paired by index, so mainID needs at least subId.Count entries.
            // Each pair is deleted in every warehouse of dataBaseID.
            int count = 0;
            for (int i = 0; i < subId.Count; i++)
            {
                // Write calls the lambda while the loop is still on i, so each call binds the
                // current pair. Example: two lines in two warehouses, one row each, return 4.
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(mainID[i], subId[i]));
            }
            return count;
        }

        public DataSet GetAllPreallocateRuleDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PRD.PREALLOCATE_RULE_ID, PRD.LINE_ID");
        }

        public PreallocateRuleDetailInfo GetPreallocateRuleDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<PreallocateRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subID)));
        }

        public PreallocateRuleDetailInfo GetPreallocateRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<PreallocateRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subId)));
        }

        public DataSet GetPreallocateRuleDetailByQueryList(List<string> queryStr, PreallocateRuleDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where turns the condition strings into the WHERE text. DAHelper.Page pages
            // by queryEntity, with rule ID and line number passed as the ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryStr), queryEntity, "PRD.PREALLOCATE_RULE_ID, PRD.LINE_ID"));
        }

        public List<PreallocateRuleDetailInfo> GetPreallocateRuleDetailListByID(string preallocateRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<PreallocateRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", preallocateRuleID)));
        }

        public List<PreallocateRuleDetailInfo> GetPreallocateRuleDetailListByID(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<PreallocateRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", preallocateRuleID)));
        }

        public int InsertPreallocateRuleDetail(DataBase dataBase, DbTransaction tran, PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID)
        {
            // Bind receives the already formatted text, from which it takes the parameter names to
            // fill from the entity.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, preallocateRuleDetailInfo));
        }

        public int InsertPreallocateRuleDetail(PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, preallocateRuleDetailInfo));
        }

        public int UpdatePreallocateRuleDetail(PreallocateRuleDetailInfo preallocateRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, preallocateRuleDetailInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // The sum of affected rows over all prefixes. An empty prefix list runs nothing and
            // returns 0.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                // bind is called per warehouse with that warehouse's text, so each command gets
                // its own parameter array.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            // LINE_ID is bound as an int, so "10" binds 10. A lineID that is not a whole number
            // makes int.Parse throw before any SQL runs.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
