/*
 * Maintains TASK_MANAGER_USER, one row per USER_ID, holding a user's equipment profile, task
 * strategy and group. Each method works on the single table prefix whLoginID. Writes and the keyed
 * read accept a database and transaction so they can share a caller's unit of work, and the short
 * read overload passes null for both. Area rows for the same users live in
 * TASK_MANAGER_USER_DETAIL and are handled by TaskManagerUserDetailDA.
 */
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
    /// 任务管理用户 (TASK_MANAGER_USER): a user's equipment profile and task strategy for task assignment.
    /// </summary>
    public class TaskManagerUserDA : ITaskManagerUserDA
    {
        /// <summary>
        /// Reads append their clauses to this base and use the TMU alias.
        /// </summary>
        private const string SQL_SELECT = "SELECT TMU.* FROM {0}TASK_MANAGER_USER TMU";
        /// <summary>
        /// No date columns are written on insert; only the update stamps UPDATED_DATE.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TASK_MANAGER_USER (CREATED_BY, EQUIPMENT_PROFILE_ID, TASK_STRATEGY_ID, UPDATED_BY, USER_ID, USER_GROUP) VALUES (@CREATED_BY, @EQUIPMENT_PROFILE_ID, @TASK_STRATEGY_ID, @UPDATED_BY, @USER_ID, @USER_GROUP)";
        /// <summary>
        /// USER_ID is the key and stays; profile, strategy, group and UPDATED_BY are overwritten
        /// with the bound values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TASK_MANAGER_USER SET EQUIPMENT_PROFILE_ID = @EQUIPMENT_PROFILE_ID, TASK_STRATEGY_ID = @TASK_STRATEGY_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, USER_GROUP = @USER_GROUP WHERE USER_ID = @USER_ID";

        /// <summary>
        /// Whether the user has a row.
        /// </summary>
        public bool CheckTaskManagerUserIDUnique(DataBase dataBase, DbTransaction tran, string userID, string whLoginID)
        {
            // Under a transaction the check also sees that transaction's own uncommitted users.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}TASK_MANAGER_USER WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", userID));
        }

        public int DeleteTaskManagerUser(DataBase dataBase, DbTransaction tran, List<string> taskManagerUserID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // The IN text from InList follows the formatted prefix, and ps carries its parameters
            // to Execute.
            string sql = string.Format("DELETE FROM {0}TASK_MANAGER_USER WHERE USER_ID IN ", whLoginID) + DAHelper.InList(taskManagerUserID, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllTaskManagerUser(string whLoginID)
        {
            // Returns every user row of the prefix ordered by USER_ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TMU.USER_ID");
        }

        public TaskManagerUserInfo GetTaskManagerUserByID(string userID, string whLoginID)
        {
            return GetTaskManagerUserByID(null, null, userID, whLoginID);
        }

        public TaskManagerUserInfo GetTaskManagerUserByID(DataBase dataBase, DbTransaction tran, string userID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TMU.USER_ID = @USER_ID";
            // DAHelper.First reduces the rows for this user to one object.
            return DAHelper.First<TaskManagerUserInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("USER_ID", userID)));
        }

        public DataSet GetTaskManagerUserByQueryList(List<string> stringList, TaskManagerUserQueryEntity taskdetailQuery, string whLoginID)
        {
            // Caller conditions are joined by DAHelper.Where and may use TMU; pages are ordered by
            // user.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(stringList), taskdetailQuery, "TMU.USER_ID"));
        }

        public int InsertTaskManagerUser(DataBase dataBase, DbTransaction tran, TaskManagerUserInfo taskManagerUserInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskManagerUserInfo));
        }

        public int UpdateTaskManagerUser(DataBase dataBase, DbTransaction tran, TaskManagerUserInfo taskManagerUserInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns 0 when the user has no row, since nothing is inserted here.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskManagerUserInfo));
        }
    }
}
