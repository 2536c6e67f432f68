using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access for task rule.
    /// </summary>
    public interface ITaskRuleDA
    {
        /// <summary>
        /// Checks whether the task rule ID already exists (in the given transaction).
        /// </summary>
        bool CheckTaskRuleIDUnique(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID);

        /// <summary>
        /// Deletes task rule (in the given transaction).
        /// </summary>
        int DeleteTaskRule(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Gets all task rule records.
        /// </summary>
        DataSet GetAllTaskRule(string whLoginID);

        /// <summary>
        /// Gets task rule by ID.
        /// </summary>
        TaskRuleInfo GetTaskRuleByID(string taskRuleID, string whLoginID);

        /// <summary>
        /// Gets task rule by ID (in the given transaction).
        /// </summary>
        TaskRuleInfo GetTaskRuleByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID);

        /// <summary>
        /// Gets the task rule records matching the query conditions.
        /// </summary>
        DataSet GetTaskRuleByQueryList(List<string> queryParams, TaskRuleQueryEntity taskRuleQuery, string whLoginID);

        /// <summary>
        /// Inserts task rule (in the given transaction).
        /// </summary>
        int InsertTaskRule(DataBase dataBase, DbTransaction tran, TaskRuleInfo taskRuleInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates task rule.
        /// </summary>
        int UpdateTaskRule(TaskRuleInfo taskRuleInfo, List<string> dataBaseID);
    }
}
