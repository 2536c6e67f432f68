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
    /// Data access for task detail.
    /// </summary>
    public interface ITaskDetailDA
    {
        /// <summary>
        /// Deletes task detail (in the given transaction).
        /// </summary>
        int DeleteTaskDetail(DataBase dataBase, DbTransaction tran, List<string> taskDetailIDs, string whLoginID);

        /// <summary>
        /// Deletes task detail by doc ID (in the given transaction).
        /// </summary>
        int DeleteTaskDetailByDocID(DataBase dataBase, DbTransaction tran, string docID, string whLoginID);

        /// <summary>
        /// Gets all task detail records.
        /// </summary>
        DataSet GetAllTaskDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task detail by from trans ID as a list (in the given transaction).
        /// </summary>
        List<TaskDetailInfo> GetTaskDetailByFromTransID(DataBase dataBase, DbTransaction tran, string transID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task detail by ID.
        /// </summary>
        TaskDetailInfo GetTaskDetailByID(string taskDetailID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task detail by ID (in the given transaction).
        /// </summary>
        TaskDetailInfo GetTaskDetailByID(DataBase dataBase, DbTransaction tran, string taskDetailID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the task detail records matching the query conditions.
        /// </summary>
        DataSet GetTaskDetailByQueryList(List<string> query, TaskDetailQueryEntity taskdetailQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task detail info by doc and line ID (in the given transaction).
        /// </summary>
        TaskDetailInfo GetTaskDetailInfoByDocAndLineID(DataBase dataBase, DbTransaction tran, string docID, string lineID, string taskType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts task detail (in the given transaction).
        /// </summary>
        int InsertTaskDetail(DataBase dataBase, DbTransaction tran, TaskDetailInfo taskDetailInfo, string whLoginID);

        /// <summary>
        /// Updates task detail (in the given transaction).
        /// </summary>
        int UpdateTaskDetail(DataBase dataBase, DbTransaction tran, TaskDetailInfo taskDetailInfo, string whLoginID);

        /// <summary>
        /// Updates task detail status by pc (in the given transaction).
        /// </summary>
        int UpdateTaskDetailStatusByPc(DataBase dataBase, DbTransaction tran, string physicalRequestID, string tagNo, string taskStatus, string taskType, string userID, string whLoginID);
    }
}
