/*
 * Keeps the area lines of task manager users in TASK_MANAGER_USER_DETAIL, one row per USER_ID and
 * LINE_ID. The shared SELECT already filters on @USER_ID, so every read supplies that parameter
 * and narrows further with AND. Line numbers arrive as strings or ints depending on the overload
 * and are cast in SQL, with different casts for deletes and reads. All calls target the single
 * table prefix whLoginID.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 任务管理用户明细 (TASK_MANAGER_USER_DETAIL): the areas a task manager user works in.
    /// </summary>
    public class TaskManagerUserDetailDA : ITaskManagerUserDetailDA
    {
        private const string SQL_SELECT = "SELECT TMUD.* FROM {0}TASK_MANAGER_USER_DETAIL TMUD WHERE TMUD.USER_ID = @USER_ID";
        /// <summary>
        /// LINE_ID comes from the entity; nothing here picks the next number.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TASK_MANAGER_USER_DETAIL (AREA_ID, CREATED_BY, LINE_ID, UPDATED_BY, USER_ID) VALUES (@AREA_ID, @CREATED_BY, @LINE_ID, @UPDATED_BY, @USER_ID)";
        /// <summary>
        /// Only AREA_ID and the update stamps change; the user and line identify the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TASK_MANAGER_USER_DETAIL SET AREA_ID = @AREA_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE USER_ID = @USER_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Deletes all areas of the users.
        /// </summary>
        public int DeleteTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, List<string> taskManagerUserID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Removes every area line of the listed users, whatever their LINE_ID.
            string sql = string.Format("DELETE FROM {0}TASK_MANAGER_USER_DETAIL WHERE USER_ID IN ", whLoginID) + DAHelper.InList(taskManagerUserID, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int DeleteTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, string userID, List<string> lineID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("USER_ID", userID) };
            string sql = string.Format("DELETE FROM {0}TASK_MANAGER_USER_DETAIL WHERE USER_ID = @USER_ID AND CAST(LINE_ID AS VARCHAR) IN ", whLoginID) + DAHelper.InList(lineID, ps, "LINE");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public List<TaskManagerUserDetailInfo> GetTaskManagerUserDetailByID(string userID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Only ORDER BY is appended because the base already holds the USER_ID filter; lines
            // come in LINE_ID order.
            return DAHelper.ToList<TaskManagerUserDetailInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TMUD.LINE_ID", DAHelper.Param("USER_ID", userID)));
        }

        public TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(string userID, string lineID, string whLoginID)
        {
            return GetTaskManagerUserDetailByID(null, null, userID, lineID, whLoginID);
        }

        public TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(DataBase dataBase, DbTransaction tran, string userID, int lineID, string whLoginID)
        {
            // Converts the number to text and defers to the string overload, where SQL casts it
            // back to INTEGER.
            return GetTaskManagerUserDetailByID(dataBase, tran, userID, lineID.ToString(), whLoginID);
        }

        public TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(DataBase dataBase, DbTransaction tran, string userID, string lineID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " AND TMUD.LINE_ID = CAST(@LINE_ID AS INTEGER)";
            return DAHelper.First<TaskManagerUserDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("USER_ID", userID), DAHelper.Param("LINE_ID", lineID)));
        }

        public int InsertTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, TaskManagerUserDetailInfo taskManagerUserDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskManagerUserDetailInfo));
        }

        public int UpdateTaskManagerUserDetail(DataBase dataBase, DbTransaction tran, TaskManagerUserDetailInfo taskManagerUserDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns 0 when no line has this user and LINE_ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskManagerUserDetailInfo));
        }
    }
}
