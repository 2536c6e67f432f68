/*
 * Manages task-manager user records for one warehouse database. A constructor resolves the
 * warehouse to a list of database IDs, and every query and write passes the first of those IDs to
 * the static data-access objects. Reads go straight to the data-access layer, and the
 * single-record lookup also pulls that user's detail rows. Each write opens its own connection and
 * transaction. Insert and update first run reference checks against the user, task rule and
 * equipment profile tables, while delete first snapshots the rows for auditing. The write is then
 * applied, audited and committed; on an exception it is rolled back and handed to the common error
 * handler.
 */
using System;
using System.Collections.Generic;
using WMS6.QueryEntity;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class TaskManagerUserBLL
    {
        /// <summary>
        /// The data-access objects are static and shared by every instance. Per-warehouse state
        /// lives only in dataBaseID and pubParasInfo.
        /// </summary>
        private static readonly ITaskManagerUserDA taskManagerUserDA = DataAccess.CreateTaskManagerUserDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ITaskManagerUserDetailDA taskManagerUserDetailDA = DataAccess.CreateTaskManagerUserDetailDA();
        private static readonly IUserMstDA userMstDA = DataAccess.CreateUserMstDA();
        private static readonly ITaskRuleDA taskRuleDA = DataAccess.CreateTaskRuleDA();
        private static readonly IEquipmentProfileDA equipmentProfileDA = DataAccess.CreateEquipmentProfileDA();

        /// <summary>
        /// Database IDs resolved from the current warehouse. Only element 0 is used here, so the
        /// list must be non-null and non-empty before any query or write runs.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Caller session parameters. They are set only by the PubParasInfo constructor when the
        /// warehouse resolves, and the write methods read them for the alert language and the audit
        /// user ID.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so any method that reads dataBaseID[0] needs
        /// one of the other constructors.
        /// </summary>
        public TaskManagerUserBLL()
        { 
        }
        public TaskManagerUserBLL(string currentWH)
        {

            // An empty warehouse code reports alert C002, and a code that resolves to no database
            // IDs reports C001.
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
        /// Resolves the warehouse the same way as the string constructor, but alerts use the
        /// caller's language and the parameters are kept only when resolution succeeds.
        /// </summary>
        public TaskManagerUserBLL(PubParasInfo tempPubParasInfo)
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
        #endregion

        #region 查询操作集
        public DataSet GetAllTaskManagerUser()
        {
            return taskManagerUserDA.GetAllTaskManagerUser(dataBaseID[0]);
        }

        public DataSet GetTaskManagerUserByQueryList(TaskManagerUserQueryEntity taskdetailQuery)
        {
            // Each non-empty filter becomes one entry: the column name followed by the raw query
            // value, e.g. UserID "U1" gives " USER_ID U1". The DA receives both this list and the
            // full query entity.
            List<string> stringList = new List<string>();
            if (!string.IsNullOrEmpty(taskdetailQuery.UserID))
            {
                stringList.Add(" USER_ID " + taskdetailQuery.UserID);
            }
            if (!string.IsNullOrEmpty(taskdetailQuery.UserGroup))
            {
                stringList.Add(" USER_GROUP " + taskdetailQuery.UserGroup);
            }
            if (!string.IsNullOrEmpty(taskdetailQuery.EquipmentProfileID))
            {
                stringList.Add(" EQUIPMENT_PROFILE_ID " + taskdetailQuery.EquipmentProfileID);
            }
            if (!string.IsNullOrEmpty(taskdetailQuery.TaskStrategyID))
            {
                stringList.Add(" TASK_STRATEGY_ID " + taskdetailQuery.TaskStrategyID);
            }

            DataSet taskManagerUserDataSet = taskManagerUserDA.GetTaskManagerUserByQueryList(stringList, taskdetailQuery, dataBaseID[0]);
            return taskManagerUserDataSet;
        }


        public TaskManagerUserInfo GetTaskManagerUserByID(string taskdetailID)
        {
            TaskManagerUserInfo taskManagerUserInfo = taskManagerUserDA.GetTaskManagerUserByID(taskdetailID, dataBaseID[0]);
            // Detail rows are fetched only when the header exists, keyed by the header's UserID.
            // An unknown ID returns null with no details.
            if (taskManagerUserInfo != null)
            {
                taskManagerUserInfo.TaskManagerUserDetailInfos = taskManagerUserDetailDA.GetTaskManagerUserDetailByID(taskManagerUserInfo.UserID, dataBaseID[0], pubParasInfo);
            }
            return taskManagerUserInfo;
        }
        #endregion 查询操作集

        #region 插入操作集

        /// <summary>
        /// Returns the inserted UserID after commit, or an empty string when an exception is caught
        /// and rolled back.
        /// </summary>
        public string InsertTaskManagerUser(TaskManagerUserInfo taskManagerUserDAInfo)
        {
            string taskManagerUserID = string.Empty;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();

            // The checks run inside the transaction in this order. The user must exist in UserMst
            // (a false result raises F6040_001) and must not already be a task-manager user (a
            // true result raises F6040_002). A non-empty task strategy or equipment profile ID
            // must also be found (a false result raises F6040_004 or F6040_005).
            try
            {
                //判断UserMst表是否已经存在
                if (!userMstDA.CheckUserMstIDUnique(db, dbTran, taskManagerUserDAInfo.UserID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F6040_001", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.UserID });
                }

                //判断已经插入的数据与新插入数据是否冲突
                if (taskManagerUserDA.CheckTaskManagerUserIDUnique(db, dbTran, taskManagerUserDAInfo.UserID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F6040_002", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.UserID });
                }

                //判断已经插入的数据与新插入数据是否冲突
                if (!string.IsNullOrEmpty(taskManagerUserDAInfo.TaskStrategyID))
                {
                    if (!taskRuleDA.CheckTaskRuleIDUnique(db, dbTran, taskManagerUserDAInfo.TaskStrategyID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F6040_004", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.TaskStrategyID });
                    }
                }

                //判断已经插入的数据与新插入数据是否冲突
                if (!string.IsNullOrEmpty(taskManagerUserDAInfo.EquipmentProfileID))
                {
                    if (!equipmentProfileDA.CheckEquipmentProfileIDUnique(db, dbTran, taskManagerUserDAInfo.EquipmentProfileID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F6040_005", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.EquipmentProfileID });
                    }
                }

                // Both stamps come from the clock, and UpdatedBy copies CreatedBy so a new row
                // shows its creator as the last editor.
                taskManagerUserDAInfo.CreatedDate = DateTime.Now;
                taskManagerUserDAInfo.UpdatedDate = DateTime.Now;
                taskManagerUserDAInfo.UpdatedBy = taskManagerUserDAInfo.CreatedBy;

                taskManagerUserDA.InsertTaskManagerUser(db, dbTran, taskManagerUserDAInfo, dataBaseID[0]);

                //插入审计表
                AuditDataBLL auditdatebll = new AuditDataBLL();
                // The audit entry has a null old value, which marks it as an insert into
                // TASK_MANAGER_USER. It is written on the same transaction, so it commits or rolls
                // back with the row.
                auditdatebll.InsertAuditData<TaskManagerUserInfo>(db, dbTran, null, taskManagerUserDAInfo, AuditAction.Insert, pubParasInfo.UserID, "TASK_MANAGER_USER", dataBaseID[0]);

                dbTran.Commit();
                // Assigned only after Commit, so any failure before this point leaves the return
                // value empty.
                taskManagerUserID = taskManagerUserDAInfo.UserID;
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return taskManagerUserID;
        }
        #endregion 插入操作集

        #region 修改操作集

        /// <summary>
        /// Returns the UserID after commit, or an empty string when an exception is caught.
        /// </summary>
        public string UpdateTaskManagerUser(TaskManagerUserInfo taskManagerUserDAInfo)
        {
            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();
            // Runs the same UserMst, task rule and equipment profile checks as
            // InsertTaskManagerUser, but without the duplicate task-manager user check.
            try
            {
                //判断UserMst表是否已经存在
                if (!userMstDA.CheckUserMstIDUnique(db, dbTran, taskManagerUserDAInfo.UserID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F6040_001", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.UserID });
                }

                //判断已经插入的数据与新插入数据是否冲突
                if (!string.IsNullOrEmpty(taskManagerUserDAInfo.TaskStrategyID))
                {
                    if (!taskRuleDA.CheckTaskRuleIDUnique(db, dbTran, taskManagerUserDAInfo.TaskStrategyID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F6040_004", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.TaskStrategyID });
                    }
                }

                //判断已经插入的数据与新插入数据是否冲突
                if (!string.IsNullOrEmpty(taskManagerUserDAInfo.EquipmentProfileID))
                {
                    if (!equipmentProfileDA.CheckEquipmentProfileIDUnique(db, dbTran, taskManagerUserDAInfo.EquipmentProfileID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F6040_005", pubParasInfo.UserLanguage, new List<string> { taskManagerUserDAInfo.EquipmentProfileID });
                    }
                }

                // Read before the update so the audit entry can record the prior values next to
                // the new ones.
                TaskManagerUserInfo taskManagerUserDAInfoOld = taskManagerUserDA.GetTaskManagerUserByID(db, dbTran, taskManagerUserDAInfo.UserID, dataBaseID[0]);

                taskManagerUserDA.UpdateTaskManagerUser(db, dbTran, taskManagerUserDAInfo, dataBaseID[0]);

                //插入审计表
                AuditDataBLL auditdatebll = new AuditDataBLL();
                auditdatebll.InsertAuditData<TaskManagerUserInfo>(taskManagerUserDAInfoOld, taskManagerUserDAInfo, AuditAction.Update, pubParasInfo.UserID, "TASK_MANAGER_USER", dataBaseID[0]);

                dbTran.Commit();
                return taskManagerUserDAInfo.UserID;
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return "";
        }

        #endregion 修改操作集

        #region 删除操作集

        /// <summary>
        /// Returns the deleted IDs as a comma-joined string, e.g. ["U1","U2"] gives "U1,U2". A zero
        /// delete count or a caught exception gives an empty string.
        /// </summary>
        public string DeleteTaskManagerUser(List<string> taskManagerUserID)
        {
            DataBase db = new DataBase();
            System.Data.Common.DbConnection dbConn = db.connection;
            dbConn.Open();
            System.Data.Common.DbTransaction dbTran = dbConn.BeginTransaction();
            string conStr = dataBaseID[0];
            string returnTaskManagerUserID = string.Empty;
            AuditDataBLL auditdatebll = new AuditDataBLL();
            try
            {
                //插入审计表
                List<TaskManagerUserInfo> auditTaskManagerUserInfo = new List<TaskManagerUserInfo>();
                TaskManagerUserInfo taskManagerUserInfo = null;
                // One snapshot is taken per ID, in input order, before anything is deleted, so
                // auditTaskManagerUserInfo[i] pairs with taskManagerUserID[i] in the audit loop.
                foreach (string strauditTaskManagerUserID in taskManagerUserID)
                {
                    taskManagerUserInfo = taskManagerUserDA.GetTaskManagerUserByID(db, dbTran, strauditTaskManagerUserID, dataBaseID[0]);
                    auditTaskManagerUserInfo.Add(taskManagerUserInfo);
                }

                // Detail rows are removed before the header rows, within the same transaction.
                taskManagerUserDetailDA.DeleteTaskManagerUserDetail(db, dbTran, taskManagerUserID, dataBaseID[0]);

                // Whenever the header delete reports at least one row, audit entries and the
                // returned list cover every requested ID.
                if (taskManagerUserDA.DeleteTaskManagerUser(db, dbTran, taskManagerUserID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < taskManagerUserID.Count; i++)
                    {
                        auditdatebll.InsertAuditData<TaskManagerUserInfo>(db, dbTran, auditTaskManagerUserInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "TASK_MANAGER_USER", dataBaseID[0]);
                        returnTaskManagerUserID = returnTaskManagerUserID + taskManagerUserID[i] + ",";
                    }
                }

                dbTran.Commit();
                // Drops the trailing comma left by the loop.
                if (!string.IsNullOrEmpty(returnTaskManagerUserID))
                    returnTaskManagerUserID = returnTaskManagerUserID.Substring(0, returnTaskManagerUserID.Length - 1);
            }
            catch (Exception ex)
            {
                dbTran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.MyLog);
            }
            finally
            {
                dbConn.Close();
            }
            return returnTaskManagerUserID;
        }
        #endregion 删除操作集
    }
}
