/*
 * Business logic for physical count tags in a warehouse: reading them, inserting, updating after a
 * count or recount, and deleting. A constructor first resolves the warehouse database ID list, and
 * every method reads its first element. The write methods each open one connection and one
 * transaction, pass them to every data-access call, and commit only after all steps succeed. The
 * update methods then recompute the parent physical request's status through
 * GetPhysicalRequestStatus inside that same transaction. Data-access objects are static and shared
 * by all instances, while the database ID and session parameters belong to each instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.ServiceModel;

using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class PhysicalTagBLL
    {
        /// <summary>
        /// Static data-access objects created once per process and shared by every instance; they
        /// hold no per-call state here, since each call passes its database ID and transaction.
        /// </summary>
        private static readonly IPhysicalRequestDA PhysicalRequestDA = DataAccess.CreatePhysicalRequestDA();
        private static readonly IPhysicalTagDA PhysicalTagDA = DataAccess.CreatePhysicalTagDA();
        private static readonly ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();

        /// <summary>
        /// Database IDs for the current warehouse; every method uses element 0, so it must be set
        /// by a constructor that takes a warehouse before any other call.
        /// </summary>
        List<string> dataBaseID = null;
        /// <summary>
        /// Session parameters (user, language, warehouse); only the PubParasInfo constructor sets
        /// them, and the batch update and delete read UserID from them for audit rows.
        /// </summary>
        PubParasInfo pubParasInfo = null;
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PhysicalTagBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse's database IDs. An empty warehouse or an unresolved ID only
        /// raises alert C002 or C001 and leaves dataBaseID null. This constructor never sets
        /// pubParasInfo.
        /// </summary>
        public PhysicalTagBLL(string currentWH)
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
        /// Same lookup as the string constructor, but it passes the user's language to the alerts.
        /// It keeps the session parameters only when the lookup succeeds.
        /// </summary>
        public PhysicalTagBLL(PubParasInfo tempPubParasInfo)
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

        /// <summary>
        /// 查询所有PhysicalTag基本信息
        /// </summary>
        public DataSet GetAllPhysicalTag()
        {
            return PhysicalTagDA.GetAllPhysicalTag(dataBaseID[0], pubParasInfo);
        }
        /// <summary>
        /// 通过查询条件，获得盘点任务
        /// </summary>
        /// <param name="RequestEntity"></param>
        /// <returns></returns>
        public DataSet GetPhysicalTagByQueryEntity(PhysicalTagQueryEntity RequestEntity)
        {
            // Builds a filter fragment for each non-empty field of the query entity, column name
            // followed by the entered value. All fragments go to the data layer together with the
            // entity itself.
            List<string> condition = new List<string>();
            if (!string.IsNullOrEmpty(RequestEntity.PhysicalRequestID)) condition.Add(" PT.PHYSICAL_REQUEST_ID " + RequestEntity.PhysicalRequestID);
            if (!string.IsNullOrEmpty(RequestEntity.TagNo)) condition.Add(" PT.TAG_NO " + RequestEntity.TagNo);
            if (!string.IsNullOrEmpty(RequestEntity.TeamNo)) condition.Add(" PT.TEAM_NO " + RequestEntity.TeamNo);
            if (!string.IsNullOrEmpty(RequestEntity.OwnerID)) condition.Add(" PT.OWNER_ID " + RequestEntity.OwnerID);
            if (!string.IsNullOrEmpty(RequestEntity.SkuID)) condition.Add(" PT.SKU_ID " + RequestEntity.SkuID);
           
            if (!string.IsNullOrEmpty(RequestEntity.Loc)) condition.Add(" PT.Loc " + RequestEntity.Loc);
            if (!string.IsNullOrEmpty(RequestEntity.Lot)) condition.Add(" PT.Lot " + RequestEntity.Lot);
            if (!string.IsNullOrEmpty(RequestEntity.LpnID)) condition.Add(" PT.Lpn_ID " + RequestEntity.LpnID);

            
            if (!string.IsNullOrEmpty(RequestEntity.CountQty)) condition.Add(" PT.Count_Qty " + RequestEntity.CountQty);
            if (!string.IsNullOrEmpty(RequestEntity.TaskDetailID)) condition.Add("TDI.Task_Detail_ID " + RequestEntity.TaskDetailID);
           
            DataSet ds = PhysicalTagDA.GetPhysicalTagByQueryList(condition, RequestEntity, dataBaseID[0], pubParasInfo);
            bool b = false;
            // The setting PCSetCountQtySameAsSysQty decides whether a zero count is shown as the
            // system quantity. A non-empty Value wins, otherwise ValueDefault is used. For
            // example, Value "" with ValueDefault "Y" turns the substitution on, and a missing
            // setting leaves it off.
            SysSettingInfo info = sysSettingDA.GetSysSettingByID("PCSetCountQtySameAsSysQty", dataBaseID[0], pubParasInfo);
            if (info != null)
            {
                if (!string.IsNullOrEmpty(info.Value))
                {
                    if (info.Value == "Y")
                    {
                        b = true;
                    }
                }
                else
                {
                    if (info.ValueDefault == "Y")
                    {
                        b = true;
                    }
                }
            }
            if (ds != null)
            {
                // Only the third table of the result set is adjusted, so a set with two or fewer
                // tables is returned unchanged.
                if (ds.Tables.Count > 2)
                {
                    if (ds.Tables[2].Rows.Count > 0)
                    {
                        for (int i = 0; ds.Tables[2].Rows.Count > i; i++)
                        {
                            if (b)
                            {
                                // With the setting on, a row with COUNT_QTY 0 and SYS_QTY 12 is
                                // returned with COUNT_QTY 12. Rows with a non-zero count keep
                                // their value. The change is made only in the returned DataSet.
                                if (decimal.Parse(ds.Tables[2].Rows[i]["COUNT_QTY"].ToString()) == 0)
                                {
                                    ds.Tables[2].Rows[i]["COUNT_QTY"] = ds.Tables[2].Rows[i]["SYS_QTY"];
                                }
                            }
                        }
                    }
                }


            }

            return ds;
        }

       

        /// <summary>
        /// 通过ID读取物理书签
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PhysicalTagInfo GetPhysicalTagInfoByID(string id, int TagNo )
        {
            // Looks a single tag up by its physical request ID and tag number.
            PhysicalTagInfo infos = PhysicalTagDA.GetPhysicalTagByID(id, TagNo, dataBaseID[0], pubParasInfo);

            return infos;
            
        }
        /// <summary>
        /// 添加物理书签
        /// </summary>
        public string InsertPhysicalTag(PhysicalTagInfo obj)
        {
            {
                DataBase dataBase = new DataBase();//用于组织本次操作可以在同一个数据库连接中进行。
                DbConnection connection = dataBase.connection;
                connection.Open();
                DbTransaction tran = connection.BeginTransaction();//构建数据库事务对象，用于事务性操作。
                string returnResult = string.Empty;
                try
                {
                    // The creator is also recorded as the last updater, and both timestamps take
                    // the same local time before the insert.
                    obj.UpdatedBy = obj.CreatedBy;
                    obj.CreatedDate = System.DateTime.Now;
                    obj.UpdatedDate = System.DateTime.Now;
                    // Returns the request ID only when the insert affected at least one row;
                    // otherwise the commit still runs and an empty string is returned.
                    if (PhysicalTagDA.InsertPhysicalTag(dataBase, tran, obj, dataBaseID[0]) > 0)
                    {
                        returnResult = obj.PhysicalRequestID;
                    }

                    tran.Commit();
                }
                catch (System.Exception e)
                {
                    // On any exception the insert is rolled back, the error goes to the common
                    // handler, and the caller gets an empty string.
                    tran.Rollback();
                    CommonErrorHandler.ErrorHandler(e, LogType.ERROR); //处理异常
                }
                finally
                {
                    connection.Close();
                }
                return returnResult;
            }
        }
        /// <summary>
        /// 更新物理书签
        /// </summary>
        public string UpdatePhysicalTag(PhysicalTagInfo obj)
        {
            {
                DataBase dataBase = new DataBase();//用于组织本次操作可以在同一个数据库连接中进行。
                DbConnection connection = dataBase.connection;
                connection.Open();
                DbTransaction tran = connection.BeginTransaction();//构建数据库事务对象，用于事务性操作。
                string returnResult = string.Empty;
                try
                {
                    // The result is the tag number as text when a row was updated. The request
                    // status is recomputed afterwards in the same transaction, so it sees this
                    // tag's new values.
                    if (PhysicalTagDA.UpdatePhysicalTag(dataBase, tran, obj, dataBaseID[0]) > 0)
                    {
                        returnResult = obj.TagNo.ToString();
                    }
                    // This single-tag update always evaluates the request against "COUNTED", so it
                    // sets either InCounting or Counted, never a recount status.
                    PhysicalRequestDA.UpdatePhysicalRequestStatus(dataBase, tran, obj.PhysicalRequestID, GetPhysicalRequestStatus(dataBase, tran, obj.PhysicalRequestID, "COUNTED"), dataBaseID[0]);
                    tran.Commit();
                }
                catch (System.Exception e)
                {
                    tran.Rollback();
                    CommonErrorHandler.ErrorHandler(e, LogType.ERROR); //处理异常
                }
                finally
                {
                    connection.Close();
                }
                return returnResult;
            }
        }
        /// <summary>
        /// 批量-盘点中-更新物理书签
        /// </summary>
        /// <param name="obj">物理书签列表</param>
        public string UpdatePhysicalTagList(List<PhysicalTagInfo> obj, string CountType)
        {
            DataBase dataBase = new DataBase();//用于组织本次操作可以在同一个数据库连接中进行。
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();//构建数据库事务对象，用于事务性操作。
            string returnResult = string.Empty;
            try
            {
                // Each tag's current row is read inside the transaction before it is changed, so
                // the audit record can compare the old values with the new ones.
                for (int i = 0; obj.Count > i; i++)
                {
                    PhysicalTagInfo oldInfo = PhysicalTagDA.GetPhysicalTagByID(dataBase, tran, obj[i].PhysicalRequestID, obj[i].TagNo, dataBaseID[0], pubParasInfo);
                    AuditDataBLL auditBLL;
                    // CountType is compared case-insensitively. "COUNT" writes count values and
                    // completes the tag's PC task, while "RECOUNT" writes recount values and
                    // completes its PR task. Any other value updates no tag, but the request
                    // status below is still recomputed.
                    if (CountType.ToUpper() == "COUNT")
                    {
                        if (PhysicalTagDA.UpdatePhysicalTagByCount(dataBase, tran, obj[i], dataBaseID[0]) > 0)
                        {
                            // Updated tag numbers are collected with a trailing comma, e.g. tags 3
                            // and 5 give "3,5,", and the comma is trimmed after the transaction.
                            returnResult = returnResult + obj[i].TagNo + ",";
                            #region 审计日志
                            auditBLL = new AuditDataBLL();
                            // The audit row and the task completion run only for tags whose update
                            // affected a row, and they share the transaction, so a later failure
                            // rolls them back too.
                            auditBLL.InsertAuditData<PhysicalTagInfo>(dataBase, tran, oldInfo, obj[i], AuditAction.Update, pubParasInfo.UserID, "PHYSICAL_TAG", dataBaseID[0]);
                            #endregion

                            taskDetailDA.UpdateTaskDetailStatusByPc(dataBase, tran, obj[i].PhysicalRequestID, obj[i].TagNo.ToString(), TaskStatus.Completed, TaskType.PC, pubParasInfo.UserID, dataBaseID[0]);
                        }
                    }

                    if (CountType.ToUpper() == "RECOUNT")
                    {
                        if (PhysicalTagDA.UpdatePhysicalTagByReCount(dataBase, tran, obj[i], dataBaseID[0]) > 0)
                        {
                            returnResult = returnResult + obj[i].TagNo + ",";
                            #region 审计日志
                            auditBLL = new AuditDataBLL();
                            auditBLL.InsertAuditData<PhysicalTagInfo>(dataBase, tran, oldInfo, obj[i], AuditAction.Update, pubParasInfo.UserID, "PHYSICAL_TAG", dataBaseID[0]);
                            #endregion
                            taskDetailDA.UpdateTaskDetailStatusByPc(dataBase, tran, obj[i].PhysicalRequestID, obj[i].TagNo.ToString(), TaskStatus.Completed, TaskType.PR, pubParasInfo.UserID, dataBaseID[0]);
                        }
                    }
                }
                // The request status comes from the first item's request ID and Status, so all
                // items are expected to belong to one request. An empty list throws here, which
                // leads to a rollback and an empty result.
                PhysicalRequestDA.UpdatePhysicalRequestStatus(dataBase, tran, obj[0].PhysicalRequestID, GetPhysicalRequestStatus(dataBase, tran, obj[0].PhysicalRequestID, obj[0].Status), dataBaseID[0]);
                tran.Commit();
            }
            catch (System.Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.ERROR); //处理异常
            }
            finally
            {
                connection.Close();
            }
            if (!string.IsNullOrEmpty(returnResult))
            {
                // Removes the trailing comma, leaving a list such as "3,5".
                returnResult = returnResult.Substring(0, returnResult.Length - 1);
            }
            return returnResult;
        }
        /// <summary>
        /// 获得物理盘点作业单据状态
        /// </summary>
        /// <param name="PhysicalRequestID"></param>
        /// <returns></returns>
        public string GetPhysicalRequestStatus(DataBase dataBase, DbTransaction tran, string PhysicalRequestID, string Status)
        {
            try
            {
                // The data layer returns a count for this request and status. A count above zero
                // maps to the in-progress state ("COUNTED" gives InCounting), and zero maps to the
                // finished state ("COUNTED" gives Counted).
                int count = PhysicalTagDA.GetPhysicalRequestStatus(dataBase, tran, PhysicalRequestID, Status, dataBaseID[0]);
                switch (Status.ToUpper())
                {
                    case "COUNTED":
                        if (count > 0)
                        {
                            return PhysicalRequestStatus.InCounting;
                        }
                        return PhysicalRequestStatus.Counted;
                    case "RECOUNTED":
                        if (count > 0)
                        {
                            return PhysicalRequestStatus.InRecounting;
                        }
                        // "RECOUNTED" is handled the same way: InRecounting while the count is
                        // above zero, Recounted at zero.
                        return PhysicalRequestStatus.Recounted;
                }
            }
            catch (System.Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.ERROR); //处理异常
            }
            // Reached for any status other than COUNTED or RECOUNTED, or after an exception, so
            // callers then write an empty status.
            return "";
        }
        /// <summary>
        /// 批量删除物理书签
        /// </summary>
        /// <param name="IDS"></param>
        /// <param name="TagNo"></param>
        /// <returns></returns>
        public string DeletePhysicalTag(List<string> IDS, List<string> TagNo)
        {
            string result = string.Empty;
            try
            {
                List<PhysicalTagInfo> deleteInfo = new List<PhysicalTagInfo>();
                PhysicalTagInfo info = null;
                // IDS and TagNo are paired by index, and each tag number must parse as an int. Old
                // rows are read before the delete because the audit needs them afterwards.
                for (int i = 0; IDS.Count > i; i++)
                {
                    info = PhysicalTagDA.GetPhysicalTagByID(IDS[i], Convert.ToInt32(TagNo[i]), dataBaseID[0], pubParasInfo);
                    deleteInfo.Add(info);
                }
                AuditDataBLL auditBLL = new AuditDataBLL();
                // Audit rows carry the old tag and no new value. They are written only when the
                // delete reports affected rows, and their calls take no transaction.
                if (PhysicalTagDA.DeletePhysicalTag(IDS, TagNo, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        #region 审计日志
                        auditBLL.InsertAuditData<PhysicalTagInfo>(deleteInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "PHYSICAL_TAG", dataBaseID[0]);
                        #endregion
                        result = result + IDS[i] + ",";
                    }

                    // Returns the request IDs joined by commas, one per deleted pair, e.g.
                    // "PR1,PR1" for two tags of the same request. When no rows were deleted or an
                    // error occurred, the result is empty.
                    return result.Substring(0, result.Length - 1);
                }
            }
            catch (System.Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.ERROR); //处理异常
            }
            return result;
        }
        /// <summary>
        /// 通过物理书签ID获得对应的物理书签号列表
        /// </summary>
        /// <param name="physicaltagID"></param>
        /// <returns></returns>
        public List<string> GetPhysicalTagNoListByID(string physicaltagID)
        {
            // Returns the tag numbers recorded under the given physical request ID, using this
            // instance's database and session parameters.
            return PhysicalTagDA.GetPhysicalTagNoListByID(physicaltagID, dataBaseID[0], pubParasInfo);
        }
    }
}
