/*
 * Reads and writes OPP_ORDER_RULE rows under a table-name prefix taken from whLoginID. Reads use
 * one prefix. Inserts, updates and deletes go through Write, which formats the statement once per
 * prefix, builds its parameters from that text and sums DAHelper's counts. Deletes pass the whole
 * ID list as one array parameter compared with ANY, so the statement text does not change with the
 * list's length.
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
    /// 机会订单规则 (OPP_ORDER_RULE)
    /// </summary>
    public class OppOrderRuleDA : IOppOrderRuleDA
    {
        private const string SQL_SELECT = "SELECT OOR.* FROM {0}OPP_ORDER_RULE OOR";
        private const string SQL_KEY = " WHERE OOR.OPP_ORDER_RULE_ID = @ID";
        private const string SQL_INSERT = "INSERT INTO {0}OPP_ORDER_RULE (CREATED_BY, CREATED_DATE, OPP_ORDER_RULE_ID, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE, SYSTEM_CREATED) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @OPP_ORDER_RULE_ID, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCR, @IS_ACTIVE, @SYSTEM_CREATED)";
        private const string SQL_UPDATE = "UPDATE {0}OPP_ORDER_RULE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED WHERE OPP_ORDER_RULE_ID = @OPP_ORDER_RULE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}OPP_ORDER_RULE WHERE OPP_ORDER_RULE_ID = ANY(@IDS)";

        #region IOppOrderRuleDA

        public bool CheckOppOrderRuleIDUnique(DataBase dataBase, DbTransaction tran, string oppOrderRuleID, string whLoginID)
        {
            // True when a rule with this ID is already present under the prefix.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", oppOrderRuleID));
        }

        public int DeleteOppOrderRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The same array parameter is built again for every prefix, because Write calls bind
            // once per statement.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllOppOrderRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OOR.OPP_ORDER_RULE_ID");
        }

        public OppOrderRuleInfo GetOppOrderRuleByID(string oppOrderRuleID, string whLoginID)
        {
            // Passes no DataBase or transaction; the overload below runs the same query with the
            // caller's.
            return DAHelper.First<OppOrderRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", oppOrderRuleID)));
        }

        public OppOrderRuleInfo GetOppOrderRuleByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            return DAHelper.First<OppOrderRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", id)));
        }

        public DataSet GetOppOrderRuleByQueryList(List<string> sqlWhere, OppOrderRuleQueryEntity oppOrderRuleQuery, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), oppOrderRuleQuery, "OOR.OPP_ORDER_RULE_ID"));
        }

        public int InsertOppOrderRule(DataBase dataBase, DbTransaction tran, OppOrderRuleInfo oppOrderRuleInfo, List<string> dataBaseID)
        {
            // The created and updated dates fall back to LOCALTIMESTAMP when null, while IS_ACTIVE
            // and SYSTEM_CREATED are written as given.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, oppOrderRuleInfo));
        }

        public int UpdateOppOrderRule(OppOrderRuleInfo oppOrderRuleInfo, List<string> dataBaseID)
        {
            // Passes no DataBase or transaction, unlike the insert and delete, and matches the row
            // by the entity's OPP_ORDER_RULE_ID.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, oppOrderRuleInfo));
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
                // Parameters are bound against the formatted text, so they match the names in the
                // statement that actually runs. An empty prefix list runs nothing and returns 0.
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
