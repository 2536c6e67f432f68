/*
 * Reads and writes task rule headers in the TASK_RULE table. Each SQL text has a {0} slot, and
 * string.Format fills it with the warehouse login ID placed directly before the table name, so one
 * statement serves any warehouse's table. Reads target one warehouse. Insert, update and delete
 * take a list of login IDs and pass it to Write, which formats and runs the statement once per
 * warehouse and adds up the affected-row counts.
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
    /// 任务规则 (TASK_RULE)
    /// </summary>
    public class TaskRuleDA : ITaskRuleDA
    {
        private const string SQL_SELECT = "SELECT TR.* FROM {0}TASK_RULE TR";
        private const string SQL_KEY = " WHERE TR.TASK_RULE_ID = @ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE fall back to the server's LOCALTIMESTAMP when the bound
        /// date is null; every other column takes its bound value as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TASK_RULE (CREATED_BY, CREATED_DATE, TASK_RULE_ID, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @TASK_RULE_ID, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCR, @IS_ACTIVE)";
        /// <summary>
        /// Only UPDATED_BY, UPDATED_DATE, DESCR and IS_ACTIVE change; the creation columns are left
        /// alone and TASK_RULE_ID serves only to match the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TASK_RULE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE WHERE TASK_RULE_ID = @TASK_RULE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}TASK_RULE WHERE TASK_RULE_ID = ANY(@IDS)";

        #region ITaskRuleDA

        public bool CheckTaskRuleIDUnique(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", taskRuleID));
        }

        public int DeleteTaskRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            // The array parameter does not depend on the formatted text, so every warehouse gets
            // the same IDS value; only the table prefix differs.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllTaskRule(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TR.TASK_RULE_ID");
        }

        public TaskRuleInfo GetTaskRuleByID(string taskRuleID, string whLoginID)
        {
            return DAHelper.First<TaskRuleInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", taskRuleID)));
        }

        public TaskRuleInfo GetTaskRuleByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID)
        {
            return DAHelper.First<TaskRuleInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", taskRuleID)));
        }

        public DataSet GetTaskRuleByQueryList(List<string> queryParams, TaskRuleQueryEntity taskRuleQuery, string whLoginID)
        {
            // The caller's conditions are appended to the plain select, and TR.TASK_RULE_ID is
            // handed to Page as the ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryParams), taskRuleQuery, "TR.TASK_RULE_ID"));
        }

        public int InsertTaskRule(DataBase dataBase, DbTransaction tran, TaskRuleInfo taskRuleInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, taskRuleInfo));
        }

        public int UpdateTaskRule(TaskRuleInfo taskRuleInfo, List<string> dataBaseID)
        {
            // Passes null for database and transaction, unlike insert and delete, which take the
            // caller's.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, taskRuleInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // Holds the sum of rows affected in all warehouses; an empty prefix list runs nothing
            // and returns 0.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                // bind is given the formatted text, so the parameters are built for the exact
                // statement run in this warehouse.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
