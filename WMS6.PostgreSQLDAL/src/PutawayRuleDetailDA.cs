/*
 * Reads and writes putaway rule lines in PUTAWAY_RULE_DETAIL, keyed by PUTAWAY_RULE_ID plus an
 * integer LINE_ID. SQL texts hold a {0} warehouse prefix filled by string.Format. Key lookups bind
 * parameters named ID and LINE_ID through Key, while insert and update bind from the entity
 * through DAHelper.Bind. Every write passes through Write, which runs the statement once per
 * prefix with parameters from a callback and adds up the affected rows.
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
    /// 上架规则明细 (PUTAWAY_RULE_DETAIL)
    /// </summary>
    public class PutawayRuleDetailDA : IPutawayRuleDetailDA
    {
        private const string SQL_SELECT = "SELECT PRD.* FROM {0}PUTAWAY_RULE_DETAIL PRD";
        private const string SQL_KEY = " WHERE PRD.PUTAWAY_RULE_ID = @ID AND PRD.LINE_ID = @LINE_ID";
        /// <summary>
        /// All lines of one rule, in line order.
        /// </summary>
        private const string SQL_LIST = " WHERE PRD.PUTAWAY_RULE_ID = @ID ORDER BY PRD.LINE_ID";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE takes the server time.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PUTAWAY_RULE_DETAIL (WH_ID, PUTAWAY_RULE_ID, LINE_ID, PA_STRATEGY, FROM_LOC, TO_LOC, ZONE, DIM_RESTRICTION01, DIM_RESTRICTION02, DIM_RESTRICTION03, DIM_RESTRICTION04, DIM_RESTRICTION05, DIM_RESTRICTION06, LOC_STATE_RESTRICTION01, LOC_STATE_RESTRICTION02, LOC_STATE_RESTRICTION03, LOC_STATE_RESTRICTION04, LOC_STATE_RESTRICTION05, LOC_SELECTION, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, DESCRIPTION) VALUES (@WH_ID, @PUTAWAY_RULE_ID, @LINE_ID, @PA_STRATEGY, @FROM_LOC, @TO_LOC, @ZONE, @DIM_RESTRICTION01, @DIM_RESTRICTION02, @DIM_RESTRICTION03, @DIM_RESTRICTION04, @DIM_RESTRICTION05, @DIM_RESTRICTION06, @LOC_STATE_RESTRICTION01, @LOC_STATE_RESTRICTION02, @LOC_STATE_RESTRICTION03, @LOC_STATE_RESTRICTION04, @LOC_STATE_RESTRICTION05, @LOC_SELECTION, @IS_ACTIVE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCRIPTION)";
        /// <summary>
        /// The key columns appear only in WHERE, and the creation fields are left untouched.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PUTAWAY_RULE_DETAIL SET WH_ID = @WH_ID, PA_STRATEGY = @PA_STRATEGY, FROM_LOC = @FROM_LOC, TO_LOC = @TO_LOC, ZONE = @ZONE, DIM_RESTRICTION01 = @DIM_RESTRICTION01, DIM_RESTRICTION02 = @DIM_RESTRICTION02, DIM_RESTRICTION03 = @DIM_RESTRICTION03, DIM_RESTRICTION04 = @DIM_RESTRICTION04, DIM_RESTRICTION05 = @DIM_RESTRICTION05, DIM_RESTRICTION06 = @DIM_RESTRICTION06, LOC_STATE_RESTRICTION01 = @LOC_STATE_RESTRICTION01, LOC_STATE_RESTRICTION02 = @LOC_STATE_RESTRICTION02, LOC_STATE_RESTRICTION03 = @LOC_STATE_RESTRICTION03, LOC_STATE_RESTRICTION04 = @LOC_STATE_RESTRICTION04, LOC_STATE_RESTRICTION05 = @LOC_STATE_RESTRICTION05, LOC_SELECTION = @LOC_SELECTION, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCRIPTION = @DESCRIPTION WHERE PUTAWAY_RULE_ID = @PUTAWAY_RULE_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Removes every line of each rule in the array, in one statement per prefix.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}PUTAWAY_RULE_DETAIL WHERE PUTAWAY_RULE_ID = ANY(@IDS)";
        /// <summary>
        /// Removes a single line, with parameters from Key.
        /// </summary>
        private const string SQL_DELETE_LINE = "DELETE FROM {0}PUTAWAY_RULE_DETAIL WHERE PUTAWAY_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region IPutawayRuleDetailDA

        public bool CheckPutawayRuleDetailIDUnique(string putawayRuleID, string lineID, string whLoginID)
        {
            // Runs outside any transaction. True means the line already exists.
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(putawayRuleID, lineID));
        }

        public bool CheckPutawayRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string putawayRuleID, string lineID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(putawayRuleID, lineID));
        }

        public int DeletePutawayRuleDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID)
        {
            int count = 0;
            // Loops over subId, so mainID needs at least as many items. Two lines with two
            // prefixes run four deletes.
            for (int i = 0; i < subId.Count; i++)
            {
                // The lambda reads i while Write is still running, so each call sees the current
                // pair.
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(mainID[i], subId[i]));
            }
            return count;
        }

        public int DeletePutawayRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // A new array parameter is built for each prefix.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllPutawayRuleDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PRD.PUTAWAY_RULE_ID, PRD.LINE_ID");
        }

        public PutawayRuleDetailInfo GetPutawayRuleDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns the first matching line as an entity.
            return DAHelper.First<PutawayRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subID)));
        }

        public PutawayRuleDetailInfo GetPutawayRuleDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subId, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<PutawayRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, subId)));
        }

        public DataSet GetPutawayRuleDetailByQueryList(List<string> whereList, PutawayRuleDetailQueryEntity entity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Paged and sorted by rule, then by line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereList), entity, "PRD.PUTAWAY_RULE_ID, PRD.LINE_ID"));
        }

        public List<PutawayRuleDetailInfo> GetPutawayRuleDetailListByID(DataBase dataBase, DbTransaction tran, string putawayRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Reads inside the given transaction when one is passed.
            return DAHelper.ToList<PutawayRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", putawayRuleID)));
        }

        public List<PutawayRuleDetailInfo> GetPutawayRuleDetailListByID(string mainID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<PutawayRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", mainID)));
        }

        public int InsertPutawayRuleDetail(PutawayRuleDetailInfo objasPutawayRuleDetailInfo, List<string> dataBaseID)
        {
            // Inserts the line in each warehouse of dataBaseID, without a connection or
            // transaction.
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, objasPutawayRuleDetailInfo));
        }

        public int InsertPutawayRuleDetail(DataBase dataBase, DbTransaction tran, PutawayRuleDetailInfo putawayRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, putawayRuleDetailInfo));
        }

        public int UpdatePutawayRuleDetail(PutawayRuleDetailInfo entity, List<string> dataBaseID)
        {
            // Updates the line in each warehouse, without a connection or transaction.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, entity));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // An empty prefix list returns 0.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            // int.Parse turns "2" into 2. A null or non-numeric line ID throws before any SQL
            // runs.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
