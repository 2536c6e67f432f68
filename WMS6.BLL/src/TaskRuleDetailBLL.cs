/*
 * Handles the business logic for task rule detail rows and implements IBaseInfoDetail by
 * forwarding each call to a data-access object. A constructor turns the warehouse code into a list
 * of database IDs and may also keep the caller's public parameters; every data method reads these
 * two fields. Reads pass dataBaseID[0]. Insert and update pass the whole list, and each one writes
 * an audit entry only when the data layer reports affected rows. Delete reads the old rows,
 * deletes them and writes the audit entries inside one explicit transaction. The write methods
 * catch exceptions and hand them to CommonErrorHandler.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class TaskRuleDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Shared by every instance: the factory builds it once per type, in the static
        /// initializer.
        /// </summary>
        private static readonly WMS6.IDAL.ITaskRuleDetailDA taskDetailRuleDA = WMS6.DALFactory.DataAccess.CreateTaskRuleDetailDA();
        /// <summary>
        /// Used only by the constructors, to look up the database IDs for a warehouse code.
        /// </summary>
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null when no warehouse is given or when the lookup fails. The data methods index it
        /// directly, so the instance must come from a constructor whose lookup succeeded.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only after a successful lookup; otherwise
        /// it stays null. Its UserID is written into audit records and its UserLanguage selects the
        /// alert text.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 数据库版本号--构造函数
        /// </summary>
        public TaskRuleDetailBLL()
        {

        }
        /// <summary>
        /// 数据库版本号--构造函数
        /// </summary>
        /// <param name="currentWH">仓库号</param>
        public TaskRuleDetailBLL(string currentWH)
        {
            // A null or empty warehouse code skips the lookup, raises alert C002 and leaves
            // dataBaseID null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null result means the warehouse has no database mapping, which raises alert
                // C001.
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
        /// 数据库版本号--构造函数
        /// </summary>
        /// <param name="PubParasInfo">公共参数</param>
        public TaskRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // Same checks as the string constructor, but the alerts use the caller's UserLanguage.
            // tempPubParasInfo itself must not be null, because its CurrentWH is read first.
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
                    // Keeps the caller's object by reference, so later changes to it are seen by
                    // this instance.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region IBaseInfo 成员

        public DataSet GetAllDetailInfo()
        {
            // Returns every detail row for the first database ID, with no filtering.
            DataSet ds = taskDetailRuleDA.GetAllTaskRuleDetail(dataBaseID[0], pubParasInfo);
            return ds;
        }

        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // The argument is cast with as, so it must be a TaskRuleDetailQueryEntity before its
            // fields can be read.
            TaskRuleDetailQueryEntity queryEntity = obj as TaskRuleDetailQueryEntity;
            List<string> queryItemWhere = new List<string>();	// 定义队列
            if (!string.IsNullOrEmpty(queryEntity.TaskRuleID))
            {
                // Each fragment is the column name followed directly by the entity's text,
                // appended as-is. Empty fields add no fragment, so an empty entity passes an empty
                // list.
                queryItemWhere.Add(" TASK_RULE_ID " + queryEntity.TaskRuleID);
            }
            if (!string.IsNullOrEmpty(queryEntity.LineID))
            {
                queryItemWhere.Add(" LINE_ID " + queryEntity.LineID);
            }
            // Both the fragment list and the whole entity go to the data layer.
            DataSet dsResult = taskDetailRuleDA.GetTaskRuleDetailByQueryList(queryItemWhere, queryEntity, dataBaseID[0], pubParasInfo);
            return dsResult;
        }

        public List<object> GetDetailInfoListByID(string taskRuleID, string subID)
        {

            // Fetches all lines of one rule, selected by taskRuleID alone.
            List<TaskRuleDetailInfo> listTaskRuleDetailInfo = taskDetailRuleDA.GetTaskRuleDetailListByID(taskRuleID, dataBaseID[0], pubParasInfo);
            List<object> listObj = null;
            // Returns null, not an empty list, when the data layer gives null or no rows. Callers
            // must check for null.
            if (listTaskRuleDetailInfo != null && listTaskRuleDetailInfo.Count > 0)
            {
                listObj = new List<object>();
                for (int i = 0; i < listTaskRuleDetailInfo.Count; i++)
                {
                    listObj.Add(listTaskRuleDetailInfo[i]);
                }
            }
            return listObj;
        }

        public object GetDetailInfoByID(string taskRuleID, string lineID, string pk3)
        {
            // Looks up one row by rule ID and line ID and returns it as object.
            return taskDetailRuleDA.GetTaskRuleDetailByID(taskRuleID, lineID, dataBaseID[0], pubParasInfo);
        }

        public string InsertDetail(object obj)
        {
            TaskRuleDetailInfo taskRuleDetailInfo = obj as TaskRuleDetailInfo;

            string status = string.Empty;
            try
            {
                //编号唯一性检查
                if (taskDetailRuleDA.CheckTaskRuleDetailIDUnique(taskRuleDetailInfo.TaskRuleID, taskRuleDetailInfo.LineID.ToString(), dataBaseID[0]))
                {
                    // A true result from the uniqueness check means this rule and line pair
                    // already exists. It raises alert F6050_004, which shows both values.
                    PublicMethod.GetInstance().ShowAlertMessage("F6050_004", pubParasInfo.UserLanguage, new List<string> { taskRuleDetailInfo.TaskRuleID, taskRuleDetailInfo.LineID.ToString() });
                }

                if (taskRuleDetailInfo != null)
                {
                    // Records the creator as the last updater and sets both timestamps to the
                    // current local time.
                    taskRuleDetailInfo.UpdatedBy = taskRuleDetailInfo.CreatedBy;
                    taskRuleDetailInfo.CreatedDate = DateTime.Now;
                    taskRuleDetailInfo.UpdatedDate = DateTime.Now;
                    if (taskDetailRuleDA.InsertTaskRuleDetail(taskRuleDetailInfo, dataBaseID) > 0)
                    {
                        // 如果新建成功，则保存新建的数据到待审核数据表中
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        // The audit entry has null as its before image and the inserted entity as
                        // its after image, under table name TASK_RULE_DETAIL.
                        auditDataBLL.InsertAuditData<TaskRuleDetailInfo>(null, taskRuleDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TASK_RULE_DETAIL", dataBaseID[0]);

                        // On success the new LineID is returned as text. Status stays empty if the
                        // insert affected no rows.
                        status = taskRuleDetailInfo.LineID.ToString();
                    }
                }
            }
            catch (Exception te)
            {
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            return status;
        }

        public string UpdateDetail(object obj)
        {
            string status = string.Empty;
            try
            {
                TaskRuleDetailInfo taskRuleDetailInfo = obj as TaskRuleDetailInfo;
                // Reads the stored row before the update, so the audit entry can hold both the old
                // and the new values.
                TaskRuleDetailInfo tsOld = taskDetailRuleDA.GetTaskRuleDetailByID(taskRuleDetailInfo.TaskRuleID, taskRuleDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);

                if (taskDetailRuleDA.UpdateTaskRuleDetail(taskRuleDetailInfo, dataBaseID) > 0)
                {
                    // 如果更新成功，则保存更新的数据到待审核数据表中
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audits only after the update affected rows. The entry pairs the old row with
                    // the submitted entity.
                    auditDataBLL.InsertAuditData<TaskRuleDetailInfo>(tsOld, taskRuleDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TASK_RULE_DETAIL", dataBaseID[0]);
                    status = taskRuleDetailInfo.TaskRuleID + " , " + taskRuleDetailInfo.LineID;
                }
            }
            catch (Exception te)
            {
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            return status;
        }


        #region 删除任务规则明细
        /// <summary>
        /// 删除任务规则明细
        /// </summary>
        /// <param name="taskRuleID">任务规则ID</param>
        /// <param name="lineID">行ID</param>
        /// <returns></returns>
        public string DeleteDetail(List<string> taskRuleID, List<string> lineID, List<string> pk3)
        {
            string message = string.Empty;
            // One connection and transaction cover the reads, the delete and the audit inserts, so
            // a failure in any step rolls all of them back.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // taskRuleID and lineID are parallel lists, read by index as pairs. Lists of
                // different lengths raise alert F6050_005.
                if (taskRuleID.Count != lineID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F6050_005", pubParasInfo.UserLanguage);
                }

                List<TaskRuleDetailInfo> taskRuleDetailInfos = new List<TaskRuleDetailInfo>();
                TaskRuleDetailInfo taskRuleDetailInfo = null;
                //取得修改前实体
                for (int i = 0; i < taskRuleID.Count; i++)
                {
                    // Reads each row inside the transaction before the delete, which gives the
                    // before image for its audit entry.
                    taskRuleDetailInfo = taskDetailRuleDA.GetTaskRuleDetailByID(db, tran, taskRuleID[i], lineID[i], dataBaseID[0], pubParasInfo);
                    taskRuleDetailInfos.Add(taskRuleDetailInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //删除
                taskDetailRuleDA.DeleteTaskRuleDetail(db, tran, taskRuleID, lineID, dataBaseID);
                //auditdata
                for (int i = 0; i < taskRuleID.Count; i++)
                {
                    // Delete audits use the old entity as the before image and null as the after
                    // image.
                    auditDataBLL.InsertAuditData<TaskRuleDetailInfo>(db, tran, taskRuleDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "TASK_RULE_DETAIL", dataBaseID[0]);
                    message += taskRuleID[i] + "," + lineID[i] + ";";
                }
                // Commits only after every audit row has been written.
                tran.Commit();
            }
            catch (Exception te)
            {
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                // Closes the connection whether the commit succeeded or not.
                conn.Close();
            }
            return message.Length > 0 ? message.Substring(0, message.Length - 1) : "";
        }
        #endregion

        #endregion


        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Task rule details do not support this operation, so every call throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
