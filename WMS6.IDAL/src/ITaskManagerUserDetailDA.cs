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
    /// Data access for task manager user detail.
    /// </summary>
    public interface ITaskManagerUserDetailDA
    {
        /// <summary>
        /// Deletes task manager user detail (in the given transaction).
        /// </summary>
        int DeleteTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, List<string> taskManagerUserID, string whLoginID);

        /// <summary>
        /// Deletes task manager user detail (in the given transaction).
        /// </summary>
        int DeleteTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, string userID, List<string> lineID, string whLoginID);

        /// <summary>
        /// Gets task manager user detail by ID as a list.
        /// </summary>
        List<TaskManagerUserDetailInfo> GetTaskManagerUserDetailByID(string userID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets task manager user detail by ID.
        /// </summary>
        TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(string userID, string lineID, string whLoginID);

        /// <summary>
        /// Gets task manager user detail by ID (in the given transaction).
        /// </summary>
        TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(DataBase dataBase, DbTransaction tran, string userID, int lineID, string whLoginID);

        /// <summary>
        /// Gets task manager user detail by ID (in the given transaction).
        /// </summary>
        TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(DataBase dataBase, DbTransaction tran, string userID, string lineID, string whLoginID);

        /// <summary>
        /// Inserts task manager user detail (in the given transaction).
        /// </summary>
        int InsertTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, TaskManagerUserDetailInfo taskManagerUserDetailInfo, string whLoginID);

        /// <summary>
        /// Updates task manager user detail (in the given transaction).
        /// </summary>
        int UpdateTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, TaskManagerUserDetailInfo taskManagerUserDetailInfo, string whLoginID);
    }
}
