/*
 * Maintains PREALLOCATE_RULE rows keyed by PREALLOCATE_RULE_ID. Reads use one warehouse prefix.
 * Insert, update and delete go through a shared Write, which formats the statement for each prefix
 * in a list, asks a callback for that text's parameters and sums the counts. Insert and update
 * take their dates from the entity when given, and otherwise from the server clock.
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
    /// 预分配规则 (PREALLOCATE_RULE)
    /// </summary>
    public class PreallocateRuleDA : IPreallocateRuleDA
    {
        private const string SQL_SELECT = "SELECT PR.* FROM {0}PREALLOCATE_RULE PR";
        private const string SQL_KEY = " WHERE PR.PREALLOCATE_RULE_ID = @ID";
        /// <summary>
        /// COALESCE keeps a date the entity supplies and falls back to LOCALTIMESTAMP when the
        /// parameter is NULL.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PREALLOCATE_RULE (CREATED_BY, CREATED_DATE, PREALLOCATE_RULE_ID, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @PREALLOCATE_RULE_ID, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCR, @IS_ACTIVE)";
        private const string SQL_UPDATE = "UPDATE {0}PREALLOCATE_RULE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE WHERE PREALLOCATE_RULE_ID = @PREALLOCATE_RULE_ID";
        /// <summary>
        /// ANY over an array parameter removes all listed rules in one statement per prefix, rather
        /// than one statement per ID.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}PREALLOCATE_RULE WHERE PREALLOCATE_RULE_ID = ANY(@IDS)";

        #region IPreallocateRuleDA

        public bool CheckPreallocateRuleIDUnique(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID)
        {
            // SQL_KEY has no braces, so formatting the joined text only fills the {0} of
            // SQL_SELECT.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", preallocateRuleID));
        }

        public int DeletePreallocateRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The callback ignores the text it is given and sends the IDs as one string array
            // parameter, so an empty list matches no rows.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllPreallocateRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PR.PREALLOCATE_RULE_ID");
        }

        public PreallocateRuleInfo GetPreallocateRuleByID(string preallocateRuleID, string whLoginID)
        {
            // Passes a null database and transaction directly, rather than calling the overload
            // below.
            return DAHelper.First<PreallocateRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", preallocateRuleID)));
        }

        public PreallocateRuleInfo GetPreallocateRuleByID(DataBase dataBase, DbTransaction tran, string preallocateRuleID, string whLoginID)
        {
            return DAHelper.First<PreallocateRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", preallocateRuleID)));
        }

        public DataSet GetPreallocateRuleByQueryList(List<string> where, PreallocateRuleQueryEntity preallocateRuleQueryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where), preallocateRuleQueryEntity, "PR.PREALLOCATE_RULE_ID"));
        }

        public int InsertPreallocateRule(DataBase dataBase, DbTransaction tran, PreallocateRuleInfo preallocateRuleInfo, List<string> dataBaseID)
        {
            // Bind receives each prefix's formatted text and builds the parameters for it.
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, preallocateRuleInfo));
        }

        public int UpdatePreallocateRule(PreallocateRuleInfo preallocateRuleInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, preallocateRuleInfo));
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
    }
}
