/*
 * Business layer for warehouse task detail records: listing, filtered search, single lookup,
 * insert, update and delete. The warehouse-based constructors resolve the database list and may
 * keep the caller context. The read methods pass dataBaseID[0] and pubParasInfo to the task detail
 * data access object. Writes open their own connection and transaction. Insert draws the next task
 * number, and insert, update and delete each write audit records. Delete first releases what a
 * task held, then removes only pending tasks. On a caught exception each write rolls back, logs
 * and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class TaskMgtBLL
    {
        #region DAL

        private static readonly ITaskDetailDA taskDetail = DataAccess.CreateTaskDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();
        #endregion
        /// <summary>
        /// Stays null with the parameterless constructor, or when a failed lookup's alert returns.
        /// Every method here indexes it.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the database lookup succeeds.
        /// Write methods read UserID and UserLanguage from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TaskMgtBLL() { }
        /// <summary>
        /// Leaves pubParasInfo null. The read methods pass it on as is, while the write methods
        /// dereference it.
        /// </summary>
        public TaskMgtBLL(string currentWH)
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

        public TaskMgtBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    // Unlike the string constructor, these alerts are shown in the user's
                    // language.
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The as-cast keeps the caller's own instance.
                    pubParasInfo = tempPubParasInfo as PubParasInfo;
                }

            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region TaskDetai

        /// <summary>
        /// 获得所有TaskDetail
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllTaskDetail()
        {

            return taskDetail.GetAllTaskDetail(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 根据查询条件TaskDetail
        /// </summary>
        /// <returns></returns>
        public DataSet GetTaskDetailByQueryList(TaskDetailQueryEntity taskdetailQuery)
        {

            // Fragments are the column name followed by the raw value text, e.g. SkuID "S1" gives
            // " SKU_ID S1". The owner column is written with a TD. prefix, unlike the others.
            List<string> query = new List<string>();

            if (!string.IsNullOrEmpty(taskdetailQuery.TaskDetailID))
            {
                query.Add(" TASK_DETAIL_ID " + taskdetailQuery.TaskDetailID);

            }

            if (!string.IsNullOrEmpty(taskdetailQuery.TaskType))
            {
                query.Add(" TASK_TYPE " + taskdetailQuery.TaskType);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.DocID))
            {
                query.Add(" DOC_ID " + taskdetailQuery.DocID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.DocLineID))
            {
                query.Add(" DOC_LINE_ID " + taskdetailQuery.DocLineID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.ToLoc))
            {
                query.Add(" TO_LOC " + taskdetailQuery.ToLoc);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.FromLoc))
            {
                query.Add(" FROM_LOC " + taskdetailQuery.FromLoc);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.OwnerID))
            {
                query.Add(" TD.OWNER_ID " + taskdetailQuery.OwnerID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.SkuID))
            {
                query.Add(" SKU_ID " + taskdetailQuery.SkuID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.Priority))
            {
                query.Add(" PRIORITY " + taskdetailQuery.Priority);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.FromLpnID))
            {
                query.Add(" FROM_LPN_ID " + taskdetailQuery.FromLpnID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.Qty))
            {
                query.Add(" Qty " + taskdetailQuery.Qty);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.ToLpnID))
            {
                query.Add(" TO_LPN_ID " + taskdetailQuery.ToLpnID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.UserID))
            {
                query.Add(" USER_ID " + taskdetailQuery.UserID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.UserID))
            {
                query.Add(" USER_ID " + taskdetailQuery.UserID);

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.StartTime))
            {
                // StartTime and EndTime arrive as whole conditions containing a placeholder, which
                // is swapped for the column name: "@BeginTime@ > X" becomes " START_TIME  > X".
                query.Add(taskdetailQuery.StartTime.Replace("@BeginTime@", " START_TIME "));

            }
            if (!string.IsNullOrEmpty(taskdetailQuery.EndTime))
            {
                query.Add(taskdetailQuery.EndTime.Replace("@EndTime@", " END_TIME "));

            }

            return taskDetail.GetTaskDetailByQueryList(query, taskdetailQuery, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 根据TaskDetailID查询TaskDetailInfo记录
        /// </summary>
        /// <param name="taskdetailID"></param>
        /// <returns></returns>
        public TaskDetailInfo GetTaskDetailByID(string taskdetailID)
        {

            return taskDetail.GetTaskDetailByID(taskdetailID, dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="taskDetailInfo"></param>
        /// <returns></returns>
        public string InsertTaskDetail(TaskDetailInfo taskDetailInfo)
        {
            // ID is set only after the commit succeeds, so an empty return means nothing was
            // saved.
            string ID = string.Empty;
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {


                // The next TASK_DETAIL number is drawn through doh and tran, so it is taken in the
                // same transaction as the insert.
                taskDetailInfo.TaskDetailID = commonMethod.GenNextNumStr(doh, tran, "TASK_DETAIL", dataBaseID[0]);

                taskDetailInfo.CreatedDate = DateTime.Now;
                taskDetailInfo.UpdatedDate = DateTime.Now;
                // The creator is also recorded as the last updater.
                taskDetailInfo.UpdatedBy = taskDetailInfo.CreatedBy;

                taskDetail.InsertTaskDetail(doh, tran, taskDetailInfo, dataBaseID[0]);

                AuditDataBLL auditBLL = new AuditDataBLL();
                // The audit entry has no old value and is recorded as an insert.
                auditBLL.InsertAuditData<TaskDetailInfo>(doh, tran, null, taskDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TASK_DETAIL", dataBaseID[0]);

                tran.Commit();
                ID = taskDetailInfo.TaskDetailID;
            }
            catch (Exception ex)
            {

                tran.Rollback();

                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);

            }
            finally
            {
                conn.Close();
            }
            return ID;
        }

        /// <summary>
        /// 修改TaskDetailInfo记录
        /// </summary>
        /// <param name="taskDetailInfo"></param>
        /// <returns></returns>
        public string UpdateTaskDetail(TaskDetailInfo taskDetailInfo)
        {
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {

                // The stored row is read within the transaction before updating, to serve as the
                // old value for the audit entry.
                TaskDetailInfo auditOldInfo = taskDetail.GetTaskDetailByID(doh, tran, taskDetailInfo.TaskDetailID, dataBaseID[0], pubParasInfo);

                taskDetail.UpdateTaskDetail(doh, tran, taskDetailInfo, dataBaseID[0]);

                AuditDataBLL auditBLL = new AuditDataBLL();
                auditBLL.InsertAuditData<TaskDetailInfo>(auditOldInfo, taskDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TASK_DETAIL", dataBaseID[0]);

                tran.Commit();

                // Success returns the task ID; a caught exception falls through to the empty
                // string below.
                return taskDetailInfo.TaskDetailID;
            }
            catch (Exception ex)
            {

                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);
            }
            finally
            {
                conn.Close();

            }

            return "";
        }

        /// <summary>
        ///根据ID删除
        /// </summary>
        /// <param name="taskDetailID"></param>
        /// <returns></returns>
        public string DeleteTaskDetail(List<string> taskDetailID)
        {
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // Caches the first database ID for all the calls below.
            string dataBase = dataBaseID[0];
            string IDList = string.Empty;

            // The inventory and audit helpers are shared across every ID in the loop.
            InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL();
            AuditDataBLL auditBLL = new AuditDataBLL();
            
            try
            {
                //1,基本判断该任务是否可以被删除，已经开始执行的任务不能被删除
                //2,如果为上架任务则：对占位进行解锁
                //3.如果为拣货任务则：对拣货单明细状态改为New
                for (int i = 0; i < taskDetailID.Count; i++)
                {
                    // IDs with no stored task are skipped without an alert.
                    TaskDetailInfo taskDetailInfo = taskDetail.GetTaskDetailByID(doh, tran, taskDetailID[i], dataBase, pubParasInfo);

                    if (taskDetailInfo != null)
                    {
                        // Putaway (PA) and pick (PK) tasks release what they hold; other task
                        // types go straight to the status check. For a pick task, the linked pick
                        // detail line is set back to New.
                        if (taskDetailInfo.TaskType == TaskType.PA) //'生成上架任务释放位置,待上架量解锁
                        {  //解锁预计上架数量

                            // The reservation is undone by passing the negated quantity. Qty 10
                            // subtracts 10 from the expected quantity at the target location and
                            // from the pending quantity at the source lot, location and LPN.
                            inventoryMgtBLL.UpdateInvSkuLocExceptedQty(doh, tran, taskDetailInfo.OwnerID, taskDetailInfo.SkuID, taskDetailInfo.ToLoc, taskDetailInfo.Qty * -1, pubParasInfo.UserID, dataBase);
                            //'解锁待上架数量
                            inventoryMgtBLL.UpdateInvLotLocLpnPendingQty(doh, tran, taskDetailInfo.Lot, taskDetailInfo.FromLoc, taskDetailInfo.FromLpnID, taskDetailInfo.Qty * -1, pubParasInfo.UserID, dataBase);
                        }
                        //'生成拣货任务释放拣货任务锁定量
                        else if (taskDetailInfo.TaskType == TaskType.PK)
                        {
                            //'更新拣货单明细状态
                            pickDetailDA.UpdatePickDetailStatus(doh, tran, taskDetailInfo.PickDetailID, PickDetailStatus.New, pubParasInfo.UserID, dataBase);
                        }


                        // Only Pending tasks are deleted; any other status raises F6050_001. Each
                        // delete uses a one-element list, so the audit entry and ID-list entry
                        // follow that task's own result.
                        if (taskDetailInfo.Status == TaskStatus.Pending)
                        {
                            List<string> taskDetailIDTemp = new List<string>();
                            taskDetailIDTemp.Add(taskDetailID[i]);
                            if (taskDetail.DeleteTaskDetail(doh, tran, taskDetailIDTemp, dataBase) > 0)
                            {
                                auditBLL.InsertAuditData<TaskDetailInfo>(doh, tran, taskDetailInfo, null, AuditAction.Delete, pubParasInfo.UserID, "TASK_DETAIL", dataBaseID[0]);

                                IDList = IDList + taskDetailID[i] + ",";
                            }
                        }
                        else
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F6050_001", pubParasInfo.UserLanguage);
                        }
                    }
                }

                tran.Commit();

                // Trims the trailing comma, e.g. "T1,T2," becomes "T1,T2", or gives an empty
                // string when nothing was deleted.
                IDList = string.IsNullOrEmpty(IDList) ? "" : IDList.Substring(0, IDList.Length - 1);

            }
            catch (Exception ex)
            {

                tran.Rollback();
                // Rollback also undoes inventory and pick detail changes made for earlier IDs,
                // since they share tran.
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);
            }
            finally
            {
                conn.Close();
            }

            return IDList;

        }

        #endregion
    }
}
