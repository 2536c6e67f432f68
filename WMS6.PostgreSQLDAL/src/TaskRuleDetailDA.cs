/*
 * Reads and writes the lines of task rules in TASK_RULE_DETAIL, keyed by rule ID plus a numeric
 * line ID. The warehouse login ID fills the {0} slot before each table name. Reads use one
 * warehouse. Writes go through Write, which runs the statement in each listed warehouse and sums
 * the affected rows. Single-line lookups, the existence checks and the per-line delete all bind
 * their key through Key, which turns the line ID string into an integer before binding.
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
    /// 任务规则明细 (TASK_RULE_DETAIL)
    /// </summary>
    public class TaskRuleDetailDA : ITaskRuleDetailDA
    {
        private const string SQL_SELECT = "SELECT TRD.* FROM {0}TASK_RULE_DETAIL TRD";
        /// <summary>
        /// Both key parts must match, so a rule ID alone never selects a single line.
        /// </summary>
        private const string SQL_KEY = " WHERE TRD.TASK_RULE_ID = @ID AND TRD.LINE_ID = @LINE_ID";
        /// <summary>
        /// Lists every line of one rule in line order; both GetTaskRuleDetailListByID overloads use
        /// it.
        /// </summary>
        private const string SQL_LIST = " WHERE TRD.TASK_RULE_ID = @ID ORDER BY TRD.LINE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}TASK_RULE_DETAIL (WH_ID, TASK_RULE_ID, LINE_ID, TASK_STRATEGY, DESCR, TASK_TYPE, TASK_TYPE_DESCR, TASK_PICK_CODE, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @TASK_RULE_ID, @LINE_ID, @TASK_STRATEGY, @DESCR, @TASK_TYPE, @TASK_TYPE_DESCR, @TASK_PICK_CODE, @IS_ACTIVE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        private const string SQL_UPDATE = "UPDATE {0}TASK_RULE_DETAIL SET WH_ID = @WH_ID, TASK_STRATEGY = @TASK_STRATEGY, DESCR = @DESCR, TASK_TYPE = @TASK_TYPE, TASK_TYPE_DESCR = @TASK_TYPE_DESCR, TASK_PICK_CODE = @TASK_PICK_CODE, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE TASK_RULE_ID = @TASK_RULE_ID AND LINE_ID = @LINE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}TASK_RULE_DETAIL WHERE TASK_RULE_ID = ANY(@IDS)";
        /// <summary>
        /// Removes exactly one line; DeleteTaskRuleDetail with two ID lists runs it once per pair
        /// and warehouse.
        /// </summary>
        private const string SQL_DELETE_LINE = "DELETE FROM {0}TASK_RULE_DETAIL WHERE TASK_RULE_ID = @ID AND LINE_ID = @LINE_ID";

        #region ITaskRuleDetailDA

        public bool CheckTaskRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string taskRuleID, string lineID, string whLoginID)
        {
            // The result comes straight from DAHelper.Exists over the same rule-and-line select
            // that GetTaskRuleDetailByID uses, run in the caller's database and transaction.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(taskRuleID, lineID));
        }

        public bool CheckTaskRuleDetailIDUnique(string taskRuleID, string lineID, string whLoginID)
        {
            // The same check with null passed for database and transaction.
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(taskRuleID, lineID));
        }

        public int DeleteTaskRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public int DeleteTaskRuleDetail(DataBase dataBase, DbTransaction tran, List<string> taskRuleID, List<string> lineID, List<string> dataBaseID)
        {
            int count = 0;
            // Loops over lineID and reads taskRuleID at the same index, so the two lists pair up
            // by position; a shorter taskRuleID list throws ArgumentOutOfRangeException. Example:
            // rules [A, A] and lines ["1", "2"] give two deletes per warehouse.
            for (int i = 0; i < lineID.Count; i++)
            {
                // Write calls the lambda before the loop moves on, so it reads the current i; Key
                // therefore binds this pair and is called once per warehouse.
                count += Write(dataBase, tran, SQL_DELETE_LINE, dataBaseID, sql => Key(taskRuleID[i], lineID[i]));
            }
            return count;
        }

        public DataSet GetAllTaskRuleDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Sorted by rule, then line, so each rule's lines sit together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TRD.TASK_RULE_ID, TRD.LINE_ID");
        }

        public TaskRuleDetailInfo GetTaskRuleDetailByID(string taskRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<TaskRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(taskRuleID, lineID)));
        }

        public TaskRuleDetailInfo GetTaskRuleDetailByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<TaskRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(taskRuleID, lineID)));
        }

        public DataSet GetTaskRuleDetailByQueryList(List<string> queryItemWhere, TaskRuleDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's conditions are appended to the plain select, and the rule-then-line
            // ordering is handed to Page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryItemWhere), queryEntity, "TRD.TASK_RULE_ID, TRD.LINE_ID"));
        }

        public List<TaskRuleDetailInfo> GetTaskRuleDetailListByID(string taskRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Binds only the rule ID, so Key and its integer parse are not involved here.
            return DAHelper.ToList<TaskRuleDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", taskRuleID)));
        }

        public List<TaskRuleDetailInfo> GetTaskRuleDetailListByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<TaskRuleDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", taskRuleID)));
        }

        public int InsertTaskRuleDetail(DataBase dataBase, DbTransaction tran, TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, taskRuleDetailInfo));
        }

        public int InsertTaskRuleDetail(TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID)
        {
            // Same insert with null passed for database and transaction.
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, taskRuleDetailInfo));
        }

        public int UpdateTaskRuleDetail(TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, taskRuleDetailInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // Holds the sum of rows affected in all warehouses; an empty list returns 0 without
            // touching the database.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                // bind receives the formatted text for this warehouse.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            // int.Parse turns "3" into 3 so LINE_ID binds as an integer. A non-numeric line ID
            // throws FormatException, and a null one throws ArgumentNullException, before any
            // statement runs.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
