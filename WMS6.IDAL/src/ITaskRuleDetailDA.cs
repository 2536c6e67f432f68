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
    /// Data access for task rule detail.
    /// </summary>
    public interface ITaskRuleDetailDA
    {
        /// <summary>
        /// Checks whether the task rule detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckTaskRuleDetailIDUnique(DataBase dataBase, DbTransaction tran, string taskRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Checks whether the task rule detail ID already exists.
        /// </summary>
        bool CheckTaskRuleDetailIDUnique(string taskRuleID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes task rule detail (in the given transaction).
        /// </summary>
        int DeleteTaskRuleDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>
        /// Deletes task rule detail (in the given transaction).
        /// </summary>
        int DeleteTaskRuleDetail(DataBase dataBase, DbTransaction tran, List<string> taskRuleID, List<string> lineID, List<string> dataBaseID);

        /// <summary>
        /// Gets all task rule detail records.
        /// </summary>
        DataSet GetAllTaskRuleDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task rule detail by ID.
        /// </summary>
        TaskRuleDetailInfo GetTaskRuleDetailByID(string taskRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task rule detail by ID (in the given transaction).
        /// </summary>
        TaskRuleDetailInfo GetTaskRuleDetailByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the task rule detail records matching the query conditions.
        /// </summary>
        DataSet GetTaskRuleDetailByQueryList(List<string> queryItemWhere, TaskRuleDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task rule detail list by ID.
        /// </summary>
        List<TaskRuleDetailInfo> GetTaskRuleDetailListByID(string taskRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task rule detail list by ID (in the given transaction).
        /// </summary>
        List<TaskRuleDetailInfo> GetTaskRuleDetailListByID(DataBase dataBase, DbTransaction tran, string taskRuleID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts task rule detail (in the given transaction).
        /// </summary>
        int InsertTaskRuleDetail(DataBase dataBase, DbTransaction tran, TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts task rule detail.
        /// </summary>
        int InsertTaskRuleDetail(TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates task rule detail.
        /// </summary>
        int UpdateTaskRuleDetail(TaskRuleDetailInfo taskRuleDetailInfo, List<string> dataBaseID);
    }
}
