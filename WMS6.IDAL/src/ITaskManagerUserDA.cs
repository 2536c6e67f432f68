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
    /// Data access for task manager user.
    /// </summary>
    public interface ITaskManagerUserDA
    {
        /// <summary>
        /// Checks whether the task manager user ID already exists (in the given transaction).
        /// </summary>
        bool CheckTaskManagerUserIDUnique(DataBase dataBase, DbTransaction tran, string userID, string whLoginID);

        /// <summary>
        /// Deletes task manager user (in the given transaction).
        /// </summary>
        int DeleteTaskManagerUser(DataBase dataBase, DbTransaction tran, List<string> taskManagerUserID, string whLoginID);

        /// <summary>
        /// Gets all task manager user records.
        /// </summary>
        DataSet GetAllTaskManagerUser(string whLoginID);

        /// <summary>
        /// Gets task manager user by ID.
        /// </summary>
        TaskManagerUserInfo GetTaskManagerUserByID(string userID, string whLoginID);

        /// <summary>
        /// Gets task manager user by ID (in the given transaction).
        /// </summary>
        TaskManagerUserInfo GetTaskManagerUserByID(DataBase dataBase, DbTransaction tran, string userID, string whLoginID);

        /// <summary>
        /// Gets the task manager user records matching the query conditions.
        /// </summary>
        DataSet GetTaskManagerUserByQueryList(List<string> stringList, TaskManagerUserQueryEntity taskdetailQuery, string whLoginID);

        /// <summary>
        /// Inserts task manager user (in the given transaction).
        /// </summary>
        int InsertTaskManagerUser(DataBase dataBase, DbTransaction tran, TaskManagerUserInfo taskManagerUserInfo, string whLoginID);

        /// <summary>
        /// Updates task manager user (in the given transaction).
        /// </summary>
        int UpdateTaskManagerUser(DataBase dataBase, DbTransaction tran, TaskManagerUserInfo taskManagerUserInfo, string whLoginID);
    }
}
