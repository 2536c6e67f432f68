/*
 * Provides business-layer read, insert, update and delete operations for task manager user detail
 * records, each keyed by a user ID and a line ID. A constructor resolves the current warehouse
 * into a list of database IDs, and every operation passes the first of them to the data-access
 * layer, so an instance must be built with a warehouse before use. Each write method opens its own
 * connection and transaction, runs its reads, checks and data change inside it, commits, and on
 * any exception rolls back and hands the error to the common handler. Each write method returns an
 * identifier string, or an empty string when it fails.
 */
using System.Collections.Generic;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.Common;

namespace WMS6.BLL
{
    public class TaskManagerUserDetailBLL
    {
        /// <summary>
        /// The data-access objects are static, so all instances share them; per-instance state is
        /// only the resolved database IDs and the session parameters.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ITaskManagerUserDetailDA taskManagerUserDetailDA = DataAccess.CreateTaskManagerUserDetailDA();
        private static readonly IAreaDA areaDA = DataAccess.CreateAreaDA();

        /// <summary>
        /// Holds the database IDs for the warehouse; the methods below use only element 0. It stays
        /// null when no warehouse was given or no IDs were found.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        public TaskManagerUserDetailBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse name to its database IDs and raises an alert when the name is
        /// empty or no IDs come back.
        /// </summary>
        public TaskManagerUserDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Resolves the warehouse the same way as the string form, but shows alerts in the user's
        /// language and keeps the parameters object only when database IDs were found; the write
        /// methods take the audit user ID and the alert language from it.
        /// </summary>
        public TaskManagerUserDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// Gets the task manager user detail by user ID and line ID.
        /// </summary>
        /// <param name="UserID">The user ID.</param>
        /// <param name="LineID">The line ID.</param>
        /// <returns>TaskManagerUserDetailInfo.</returns>
        public TaskManagerUserDetailInfo GetTaskManagerUserDetailByID(string UserID, string LineID)
        {
            // Reads outside any transaction, using the first database ID.
            TaskManagerUserDetailInfo taskManagerUserDetailInfo = taskManagerUserDetailDA.GetTaskManagerUserDetailByID(UserID, LineID, dataBaseID[0]);
            return taskManagerUserDetailInfo;
        }

        /// <summary>
        /// Inserts the task manager user detail.
        /// </summary>
        /// <param name="taskManagerUserDetailInfo">The task manager user detail info.</param>
        /// <returns>System.String.</returns>
        public string InsertTaskManagerUserDetail(TaskManagerUserDetailInfo taskManagerUserDetailInfo)
        {
            // Set only after the commit succeeds, so an empty return means the insert did not
            // complete.
            string TasksUserID = string.Empty;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection _connection = db.connection;
            _connection.Open();
            // All statements below share this transaction, so the insert and its audit row commit
            // or roll back together.
            System.Data.Common.DbTransaction _transaction = _connection.BeginTransaction();
            try
            {
                // AreaID is exist
                if (!areaDA.CheckAreaIDUnique(db, _transaction, taskManagerUserDetailInfo.AreaID, dataBaseID[0]))
                {
                    // 'Area No' {0} already exists.
                    PublicMethod.GetInstance().ShowAlertMessage("F6040_003", pubParasInfo.UserLanguage, new List<string>() { taskManagerUserDetailInfo.AreaID });
                }

                // Stamps the creation and update times with the current local time and copies the
                // creator as the last updater, so a new row records its creator as its last
                // editor.
                taskManagerUserDetailInfo.CreatedDate = System.DateTime.Now;
                taskManagerUserDetailInfo.UpdatedDate = System.DateTime.Now;
                taskManagerUserDetailInfo.UpdatedBy = taskManagerUserDetailInfo.CreatedBy;
                taskManagerUserDetailDA.InsertTaskManagerUserDetail(db, _transaction, taskManagerUserDetailInfo, dataBaseID[0]);

                AuditDataBLL ad1 = new AuditDataBLL();
                // The old value is null for an insert; the audit row is written in the same
                // transaction under the table name given here.
                ad1.InsertAuditData<TaskManagerUserDetailInfo>(db, _transaction, null, taskManagerUserDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TASK_MANAGER_USER_DETAIL", dataBaseID[0]);

                _transaction.Commit();
                TasksUserID = taskManagerUserDetailInfo.UserID;


            }
            catch (System.Exception ex)
            {
                // Undoes the insert and any audit row. The error is logged at Info level and not
                // rethrown, so callers see only the empty return.
                _transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Info);
            }
            finally
            {
                // Runs on both paths, so the connection is closed whether or not the commit
                // happened.
                _connection.Close();
            }

            return TasksUserID;
        }

        /// <summary>
        /// Updates the task manager user detail.
        /// </summary>
        /// <param name="taskManagerUserDetailInfo">The task manager user detail info.</param>
        public string UpdateTaskManagerUserDetail(TaskManagerUserDetailInfo taskManagerUserDetailInfo)
        {
            DataBase db = new DataBase();
            System.Data.Common.DbConnection _connection = db.connection;
            _connection.Open();
            System.Data.Common.DbTransaction _transaction = _connection.BeginTransaction();

            try
            {
                // AreaID is exist
                if (!areaDA.CheckAreaIDUnique(db, _transaction, taskManagerUserDetailInfo.AreaID, dataBaseID[0]))
                {
                    // 'Area No' {0} already exists.
                    PublicMethod.GetInstance().ShowAlertMessage("F6040_003", pubParasInfo.UserLanguage, new List<string>() { taskManagerUserDetailInfo.AreaID });
                }
                // Reads the stored row before the update, so the audit record can carry both the
                // old and the new values.
                TaskManagerUserDetailInfo taskManagerUserDetailInfoTemp = taskManagerUserDetailDA.GetTaskManagerUserDetailByID(db, _transaction, taskManagerUserDetailInfo.UserID, taskManagerUserDetailInfo.LineID, dataBaseID[0]);
                taskManagerUserDetailDA.UpdateTaskManagerUserDetail(db, _transaction, taskManagerUserDetailInfo, dataBaseID[0]);

                AuditDataBLL ad1 = new AuditDataBLL();
                ad1.InsertAuditData<TaskManagerUserDetailInfo>(taskManagerUserDetailInfoTemp, taskManagerUserDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TASK_MANAGER_USER_DETAIL", dataBaseID[0]);

                

                _transaction.Commit();

                // Returning from inside the try block still runs the finally block, which closes
                // the connection.
                return taskManagerUserDetailInfo.UserID;
            }
            catch (System.Exception ex)
            {
                _transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Info);
            }
            finally
            {
                _connection.Close();
            }
            // Reached only after an exception was caught and the transaction rolled back.
            return "";
        }

        /// <summary>
        /// Deletes the task manager user details.
        /// </summary>
        /// <param name="userID">The user ID.</param>
        /// <param name="LineID">The line IDs.</param>
        public string DeleteTaskManagerUserDetail(string userID, List<string> LineID)
        {
            DataBase db = new DataBase();
            System.Data.Common.DbConnection _connection = db.connection;
            _connection.Open();
            System.Data.Common.DbTransaction _transaction = _connection.BeginTransaction();
            string tempDataBaseID = dataBaseID[0];
            string stringLineID = string.Empty;
            AuditDataBLL ad1 = new AuditDataBLL();
            try
            {
                List<TaskManagerUserDetailInfo> taskManagerUserDetailInfoList = new List<TaskManagerUserDetailInfo>();
                TaskManagerUserDetailInfo taskManagerUserDetailInfo = null;
                // Takes a snapshot of each row before deletion, in the same order as LineID, so
                // index i below pairs each line ID with its old values.
                foreach (string lineIDTemp in LineID)
                {
                    taskManagerUserDetailInfo = taskManagerUserDetailDA.GetTaskManagerUserDetailByID(db, _transaction, userID, lineIDTemp, dataBaseID[0]);
                    taskManagerUserDetailInfoList.Add(taskManagerUserDetailInfo);
                }

                // The audit loop runs only when the delete reports at least one affected row; it
                // then writes one audit row per requested line ID, whatever the affected count
                // was.
                if (taskManagerUserDetailDA.DeleteTaskManagerUserDetail(db, _transaction, userID, LineID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < LineID.Count; i++)
                    {
                        ad1.InsertAuditData<TaskManagerUserDetailInfo>(db, _transaction, taskManagerUserDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "TASK_MANAGER_USER_DETAIL", dataBaseID[0]);
                        // Builds a comma-separated list with a trailing comma, for example "1,2,"
                        // for line IDs 1 and 2.
                        stringLineID += LineID[i] + ",";
                    }
                }

                _transaction.Commit();
                if (stringLineID.Length > 0)
                {
                    // Drops the trailing comma, so "1,2," becomes "1,2"; an empty string is left
                    // as it is.
                    stringLineID = stringLineID.Substring(0, stringLineID.Length - 1);
                }
            }
            catch (System.Exception ex)
            {
                _transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Info);
            }
            finally
            {
                _connection.Close();
            }
            // Empty when the delete affected no rows; after a successful commit, the requested
            // line IDs joined by commas.
            return stringLineID;

        }
    }
}
