/*
 * Manages task rules, each a header row with a list of detail lines, through separate header and
 * detail data-access objects shared by all instances. Reading one rule loads the header and then
 * attaches its details. Insert and delete handle the header and its details together in one
 * transaction and write an audit row for each header and detail they touch, using the session user
 * ID. Insert writes the header before the details. Delete takes a snapshot of everything, removes
 * the details before the headers, and then audits from the snapshots. Write failures go to the
 * common error handler instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    public class TaskRuleBLL : IBaseInfo
    {
        private static readonly ITaskRuleDA taskRuleDA = DataAccess.CreateTaskRuleDA();
        private static readonly ITaskRuleDetailDA taskDetailRuleDA = DataAccess.CreateTaskRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Null until a constructor resolves a warehouse, and every method reads element [0].
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor after a successful lookup. Audit calls, detail
        /// user stamps and alerts all read from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public TaskRuleBLL()
        {

        }

        /// <summary>
        /// A null or empty warehouse raises alert C002. A failed lookup raises alert C001. No
        /// session parameters are kept either way.
        /// </summary>
        public TaskRuleBLL(string currentWH)
        {
            if (currentWH != "" && currentWH != null)
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    //错误信息(C001):对不起,没有默认数据库
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                //错误信息(C002): 对不起,请先选择仓库
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// On success this keeps a reference to the caller's parameter object. Alerts are shown in
        /// the caller's language.
        /// </summary>
        public TaskRuleBLL(PubParasInfo tempPubParasInfo)
        {
            if (tempPubParasInfo.CurrentWH != "" && tempPubParasInfo.CurrentWH != null)
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    //错误信息(C001):对不起,没有默认数据库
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
                //错误信息(C002): 对不起,请先选择仓库
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        
        

        #region IBase 成员

        public DataSet GetAllInfo()
        {
            return taskRuleDA.GetAllTaskRule(dataBaseID[0]);
        }

        /// <summary>
        /// For example, TaskRuleID "T1", an empty Descr and IsActive "Y" give [" TASK_RULE_ID T1",
        /// " IS_ACTIVE Y"]. If obj is any other type, the first property read throws, because this
        /// method has no catch.
        /// </summary>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            TaskRuleQueryEntity taskRuleQuery = obj as TaskRuleQueryEntity;
            List<string> queryParams = new List<string>();
            if (!string.IsNullOrEmpty(taskRuleQuery.TaskRuleID))
            {
                queryParams.Add(" TASK_RULE_ID " + taskRuleQuery.TaskRuleID);
            }
            if (!string.IsNullOrEmpty(taskRuleQuery.Descr))
            {
                queryParams.Add(" DESCR " + taskRuleQuery.Descr);
            }
            if (!string.IsNullOrEmpty(taskRuleQuery.IsActive))
            {
                queryParams.Add(" IS_ACTIVE " + taskRuleQuery.IsActive);
            }
            DataSet ds = taskRuleDA.GetTaskRuleByQueryList(queryParams, taskRuleQuery, dataBaseID[0]);
            return ds;
        }

        public object GetInfoByID(string taskRuleID)
        {
            // Details are attached only when the header exists, so an unknown ID returns null. The
            // session parameters are passed to the detail lookup.
            TaskRuleInfo taskRuleInfo = taskRuleDA.GetTaskRuleByID(taskRuleID, dataBaseID[0]);
            if (taskRuleInfo != null)
            {
                taskRuleInfo.TaskRuleDetailInfo = taskDetailRuleDA.GetTaskRuleDetailListByID(taskRuleID, dataBaseID[0],pubParasInfo);
            }
            return taskRuleInfo;
        }

        public string Insert(object obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string taskRuleID = string.Empty;

            try
            {
                TaskRuleInfo taskRuleInfo = obj as TaskRuleInfo;

                // True means this ID already exists, and alert F6050_002 is raised with the ID as
                // its only argument.
                if (taskRuleDA.CheckTaskRuleIDUnique(db, trans, taskRuleInfo.TaskRuleID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F6050_002", pubParasInfo.UserLanguage, new List<string>() { taskRuleInfo.TaskRuleID });
                }

                // The header's creator is also recorded as its first updater. The detail lines
                // below take the session user instead.
                taskRuleInfo.UpdatedBy = taskRuleInfo.CreatedBy;
                taskRuleInfo.CreatedDate = DateTime.Now;
                taskRuleInfo.UpdatedDate = DateTime.Now;

                taskRuleDA.InsertTaskRule(db, trans, taskRuleInfo, dataBaseID);

                //插入审计数据表
                AuditDataBLL auditDataBll = new AuditDataBLL();
                auditDataBll.InsertAuditData<TaskRuleInfo>(db, trans, null, taskRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "TASK_RULE", dataBaseID[0]);
                // The ID is recorded as the result once the header and its audit row have been
                // written.
                taskRuleID = taskRuleInfo.TaskRuleID;
                //插入子表记录
                if (taskRuleInfo.TaskRuleDetailInfo != null && taskRuleInfo.TaskRuleDetailInfo.Count > 0)
                {
                    for (int i = 0; i < taskRuleInfo.TaskRuleDetailInfo.Count; i++)
                    {
                        // Each line is checked by its own TaskRuleID and line ID. A duplicate
                        // raises F6050_003 with both values and is neither inserted nor audited. A
                        // unique line gets timestamps and the session user, then it is inserted
                        // and audited.
                        if (taskDetailRuleDA.CheckTaskRuleDetailIDUnique(db, trans, taskRuleInfo.TaskRuleDetailInfo[i].TaskRuleID, taskRuleInfo.TaskRuleDetailInfo[i].LineID.ToString(), dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F6050_003", pubParasInfo.UserLanguage, new List<string>() { taskRuleInfo.TaskRuleDetailInfo[i].TaskRuleID, taskRuleInfo.TaskRuleDetailInfo[i].LineID.ToString() });
                        }
                        else
                        {
                            taskRuleInfo.TaskRuleDetailInfo[i].CreatedDate = DateTime.Now;
                            taskRuleInfo.TaskRuleDetailInfo[i].UpdatedDate = DateTime.Now;
                            taskRuleInfo.TaskRuleDetailInfo[i].CreatedBy = pubParasInfo.UserID;
                            taskRuleInfo.TaskRuleDetailInfo[i].UpdatedBy = pubParasInfo.UserID;

                            taskDetailRuleDA.InsertTaskRuleDetail(db, trans, taskRuleInfo.TaskRuleDetailInfo[i], dataBaseID);

                            auditDataBll.InsertAuditData<TaskRuleDetailInfo>(db, trans, null, taskRuleInfo.TaskRuleDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, "TASK_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // The header, its details and all their audit rows commit together. An exception
                // anywhere in the try rolls all of them back.
                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);

            }
            finally
            {
                conn.Close();
            }
            return taskRuleID;
        }

        public string Update(object obj)
        {
            string taskRuleID = string.Empty;
            try
            {
                TaskRuleInfo newTaskRuleInfo = obj as TaskRuleInfo;

                // The current header is read before the update, so the audit can record both the
                // old and the new state.
                TaskRuleInfo oldTaskRuleInfo = taskRuleDA.GetTaskRuleByID(newTaskRuleInfo.TaskRuleID, dataBaseID[0]);

                if (taskRuleDA.UpdateTaskRule(newTaskRuleInfo, dataBaseID) > 0)
                {
                    //插入审计数据表
                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    auditDataBll.InsertAuditData<TaskRuleInfo>(oldTaskRuleInfo, newTaskRuleInfo, AuditAction.Update, pubParasInfo.UserID, "TASK_RULE", dataBaseID[0]);

                    // The ID is returned only when the update reports affected rows. Otherwise the
                    // result stays empty.
                    taskRuleID = newTaskRuleInfo.TaskRuleID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }

            return taskRuleID;

        }

        public string Delete(List<string> IDS)
        {
            string taskRuleIDS = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                List<TaskRuleInfo> taskRuleList = new List<TaskRuleInfo>();
                TaskRuleInfo taskRuleInfo = null;
                // Each header is captured with its details before anything is deleted, because the
                // audit rows below are built from these copies after the rows are gone. If an ID
                // has no header, the next line throws and the whole delete rolls back.
                foreach (string taskRuleID in IDS)
                {
                    taskRuleInfo = taskRuleDA.GetTaskRuleByID(db, trans, taskRuleID, dataBaseID[0]);
                    taskRuleInfo.TaskRuleDetailInfo = taskDetailRuleDA.GetTaskRuleDetailListByID(db, trans, taskRuleID, dataBaseID[0], pubParasInfo);
                    taskRuleList.Add(taskRuleInfo);
                }

                AuditDataBLL auditDataBll = new AuditDataBLL();
                // The details for all IDs are removed before the headers, and both deletes run on
                // the same transaction.
                taskDetailRuleDA.DeleteTaskRuleDetail(db, trans, IDS, dataBaseID);
                taskRuleDA.DeleteTaskRule(db, trans, IDS, dataBaseID);


                // taskRuleList[i] matches IDS[i] because the list was filled in the same order.
                for (int i = 0; i < IDS.Count; i++)
                {
                    //插入审计数据表
                    auditDataBll.InsertAuditData<TaskRuleInfo>(db, trans, taskRuleList[i], null, AuditAction.Delete, pubParasInfo.UserID, "TASK_RULE", dataBaseID[0]);
                    if (taskRuleList[i].TaskRuleDetailInfo != null && taskRuleList[i].TaskRuleDetailInfo.Count > 0)
                    {
                        for (int j = 0; j < taskRuleList[i].TaskRuleDetailInfo.Count; j++)
                        {
                            //插入审计数据表
                            auditDataBll.InsertAuditData<TaskRuleDetailInfo>(db, trans, taskRuleList[i].TaskRuleDetailInfo[j], null, AuditAction.Delete, pubParasInfo.UserID, "TASK_RULE_DETAIL", dataBaseID[0]);
                        }
                    }

                    // For example, IDS ["T1","T2"] build "T1,T2,". The trailing comma is cut on
                    // return, which gives "T1,T2".
                    taskRuleIDS += IDS[i] + ",";
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // The result is empty when IDS was empty or when the delete threw before reaching this
            // loop.
            if (taskRuleIDS.Length > 0)
            {
                return taskRuleIDS.Substring(0, taskRuleIDS.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
