/*
 * Reads and writes OPP_ORDER_RULE_DETAIL lines, keyed by the rule's ID and an integer LINE_ID,
 * under a table-name prefix taken from whLoginID. Writes loop over a list of prefixes in Write,
 * which formats each statement, builds its parameters and adds up the counts from DAHelper. Key
 * turns the line ID text into an int, so every key lookup and single-line delete needs a numeric
 * line ID. A rule's lines can be listed in LINE_ID order or deleted all at once through an array
 * parameter.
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
    /// 机会订单规则明细 (OPP_ORDER_RULE_DETAIL)
    /// </summary>
    public class OppOrderRuleDetailDA : IOppOrderRuleDetailDA
    {
        private const string SQL_SELECT = "SELECT OORD.* FROM {0}OPP_ORDER_RULE_DETAIL OORD";
        private const string SQL_KEY = " WHERE OORD.OPP_ORDER_RULE_ID = @ID AND OORD.LINE_ID = @LINE_ID";
        private const string SQL_LIST = " WHERE OORD.OPP_ORDER_RULE_ID = @ID ORDER BY OORD.LINE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}OPP_ORDER_RULE_DETAIL (CREATED_BY, CREATED_DATE, LINE_ID, OPP_ORDER_RULE_ID, UPDATED_BY, UPDATED_DATE, IS_ACTIVE, OPP_ORDER_STRATEGY, ORDER_DATE_END_DAYS, ORDER_DATE_START_DAYS, ORDER_TYPE_INCLUDE, PRIORITY_FROM, PRIORITY_TO, REQ_SHIP_DATE_END_DAYS, REQ_SHIP_DATE_START_DAYS) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @LINE_ID, @OPP_ORDER_RULE_ID, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @IS_ACTIVE, @OPP_ORDER_STRATEGY, @ORDER_DATE_END_DAYS, @ORDER_DATE_START_DAYS, @ORDER_TYPE_INCLUDE, @PRIORITY_FROM, @PRIORITY_TO, @REQ_SHIP_DATE_END_DAYS, @REQ_SHIP_DATE_START_DAYS)";
        private const string SQL_UPDATE = "UPDATE {0}OPP_ORDER_RULE_DETAIL SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), IS_ACTIVE = @IS_ACTIVE, OPP_ORDER_STRATEGY = @OPP_ORDER_STRATEGY, ORDER_DATE_END_DAYS = @ORDER_DATE_END_DAYS, ORDER_DATE_START_DAYS = @ORDER_DATE_START_DAYS, ORDER_TYPE_INCLUDE = @ORDER_TYPE_INCLUDE, PRIORITY_FROM = @PRIORITY_FROM, PRIORITY_TO = @PRIORITY_TO, REQ_SHIP_DATE_END_DAYS = @REQ_SHIP_DATE_END_DAYS, REQ_SHIP_DATE_START_DAYS = @REQ_SHIP_DATE_START_DAYS WHERE OPP_ORDER_RULE_ID = @OPP_ORDER_RULE_ID AND LINE_ID = @LINE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}OPP_ORDER_RULE_DETAIL WHERE OPP_ORDER_RULE_ID = ANY(@IDS)";
        private const string SQL_DELETE_LINE = "DELETE FROM {0}OPP_ORDER_RULE_DETAIL WHERE OPP_ORDER_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region IOppOrderRuleDetailDA

        public bool CheckOppOrderRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string lineID, string whLoginID)
        {
            // True when this rule and line pair already exists under the prefix.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(oppOrderRuleID, lineID));
        }

        public int DeleteOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, List<string> oppOrderRuleIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            int count = 0;
            for (int i = 0; i < lineIDs.Count; i++)
            {
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(oppOrderRuleIDs[i], lineIDs[i]));
            }
            return count;
        }

        public int DeleteOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllOppOrderRuleDetail(string whLoginID)
        {
            // Sorted by rule and then by line, so each rule's lines stay together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OORD.OPP_ORDER_RULE_ID, OORD.LINE_ID");
        }

        public OppOrderRuleDetailInfo GetOppOrderRuleDetailByID(string mainID, string lineID, string whLoginID)
        {
            return DAHelper.First<OppOrderRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(mainID, lineID)));
        }

        public OppOrderRuleDetailInfo GetOppOrderRuleDetailByID(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string lineID, string whLoginID)
        {
            return DAHelper.First<OppOrderRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(oppOrderRuleID, lineID)));
        }

        public DataSet GetOppOrderRuleDetailByQueryList(List<string> queryParams, OppOrderRuleDetailQueryEntity oppOrderRuleDetailQuery, string whLoginID)
        {
            // The caller's fragments are joined by DAHelper.Where, then the result is paged with
            // rule ID and line ID as the sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryParams), oppOrderRuleDetailQuery, "OORD.OPP_ORDER_RULE_ID, OORD.LINE_ID"));
        }

        public List<OppOrderRuleDetailInfo> GetOppOrderRuleDetailListByID(string mainID, string whLoginID)
        {
            // Only the rule ID is bound, so SQL_LIST returns all of the rule's lines in LINE_ID
            // order. The overload below runs the same query with the caller's DataBase and
            // transaction.
            return DAHelper.ToList<OppOrderRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", mainID)));
        }

        public List<OppOrderRuleDetailInfo> GetOppOrderRuleDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            return DAHelper.ToList<OppOrderRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", id)));
        }

        public int InsertOppOrderRuleDetail(DataBase dataBase, DbTransaction tran, OppOrderRuleDetailInfo oppOrderRuleDetailInfo, List<string> dataBaseID)
        {
            // Fields are bound from the entity against the formatted text, and the dates fall back
            // to LOCALTIMESTAMP when null.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, oppOrderRuleDetailInfo));
        }

        public int UpdateOppOrderRuleDetail(OppOrderRuleDetailInfo oppOrderRuleDetailInfo, List<string> dataBaseID)
        {
            // Passes no DataBase or transaction, and the line is matched by the entity's rule ID
            // and LINE_ID.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, oppOrderRuleDetailInfo));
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
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            // int.Parse throws on null or non-numeric text, so "10" becomes 10 but "A" fails
            // before any SQL runs.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
