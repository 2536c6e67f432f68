/*
 * Business logic for allocation rules and their detail lines in the database of one warehouse. A
 * constructor resolves the warehouse to a list of database identifiers. Reads use the first entry
 * of that list, and some writes receive the whole list. Insert and Delete open a connection and
 * one transaction, pass it to every data-access and audit call, then commit or roll back and close
 * the connection in finally. Reads attach the detail lines to the rule header, and each write
 * records an audit row built from the old and new objects.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data;
using System.Data.Common;

namespace WMS6.BLL
{
    public class AllocateRuleBLL : IBaseInfo
    {
        #region IAllocateRuleBLL
        /// <summary>
        /// Created once per process and shared by every instance; the warehouse is chosen on each
        /// call by the database identifier passed in.
        /// </summary>
        private static readonly IAllocateRuleDA allocateRuleDA = DataAccess.CreateAllocateRuleDA();
        private static readonly IAllocateRuleDetailDA allocateRuleDetailDA = DataAccess.CreateAllocateRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        //当前操作WH对应的数据库库标识
        private List<string> dataBaseID;
        /// <summary>
        /// Holds the caller's parameters and stays null unless the PubParasInfo constructor
        /// resolved the warehouse; Insert, Update and Delete read UserID and UserLanguage from it,
        /// so they need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AllocateRuleBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前操作仓别</param>
        public AllocateRuleBLL(string currentWH)
        {
            // Without a warehouse code dataBaseID is never set, and every method that reads
            // dataBaseID[0] needs a resolved warehouse.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                // A null result means the warehouse has no database mapping, which is reported
                // with the C001 alert.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C001.ToString());
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C002.ToString());
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数</param>
        public AllocateRuleBLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves the warehouse like the string constructor, but alerts use the caller's
            // UserLanguage and the parameters are kept only when an identifier was found.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C001.ToString(), tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.C002.ToString(), tempPubParasInfo.UserLanguage);
            }
        }


        /// <summary>
        /// 取得所有信息 DataSet
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return allocateRuleDA.GetAllAllocateRule(dataBaseID[0]);
        }

        /// <summary>
        /// 取得指定查询条件的信息列表 DataSet
        /// </summary> 
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Each non-empty filter adds a clause made of a column name followed by the raw filter
            // text, and empty filters add nothing, so an entity with every filter empty sends an
            // empty list; the entity itself is passed along as well.
            AllocateRuleQueryEntity allocateRuleQueryEntity = obj as AllocateRuleQueryEntity;
            List<string> sqlList = new List<string>();

            if (!string.IsNullOrEmpty(allocateRuleQueryEntity.AllocateRuleID))
            {
                sqlList.Add(" ALLOCATE_RULE_ID " + allocateRuleQueryEntity.AllocateRuleID);
            }
            if (!string.IsNullOrEmpty(allocateRuleQueryEntity.Descr))
            {
                sqlList.Add(" Descr " + allocateRuleQueryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(allocateRuleQueryEntity.IsActive))
            {
                sqlList.Add(" IS_ACTIVE " + allocateRuleQueryEntity.IsActive);
            }


            DataSet dataSetResult = allocateRuleDA.GetAllocateRuleByQueryList(sqlList, allocateRuleQueryEntity, dataBaseID[0]);

            return dataSetResult;
        }

        /// <summary> 
        /// 取得指定编号的信息列表 DataSet
        /// </summary>
        /// <param name="allocateRuleID"></param>
        /// <returns></returns>
        public object GetInfoByID(string allocateRuleID)
        {
            // The header is read first and detail lines are loaded only when it exists, so an
            // unknown ID returns null rather than a rule with no lines.
            AllocateRuleInfo allocateRuleInfo = allocateRuleDA.GetAllocateRuleByID(allocateRuleID, dataBaseID[0]);

            if (allocateRuleInfo != null)
            {
                allocateRuleInfo.AllocateRuleDetailInfo = allocateRuleDetailDA.GetAllocateRuleDetailListByID(allocateRuleID, dataBaseID[0], pubParasInfo);
            }

            return allocateRuleInfo;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj">待插入的信息，类型为 AllocateRuleInfo</param>
        /// <returns>主键</returns>
        public string Insert(object obj)
        {
            // The uniqueness checks, header, detail lines and all audit rows share this connection
            // and transaction, so they are committed together or rolled back together.
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();
            string identityvalue = string.Empty;

            try
            {
                AllocateRuleInfo allocateRuleInfo = obj as AllocateRuleInfo;

                //主键唯一性检查
                if (allocateRuleDA.CheckAllocateRuleIDUnique(db, myTrans, allocateRuleInfo.AllocateRuleID, dataBaseID[0]))
                {
                    // A true result from the uniqueness check is treated as the ID already
                    // existing and is reported with that ID as the message argument; if the alert
                    // throws, the catch below rolls the transaction back.
                    PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.F2440_001.ToString(), pubParasInfo.UserLanguage, new List<string> { allocateRuleInfo.AllocateRuleID });
                }

                // The creator is also recorded as the last updater, and both timestamps come from
                // the application clock.
                allocateRuleInfo.UpdatedBy = allocateRuleInfo.CreatedBy;
                allocateRuleInfo.CreatedDate = DateTime.Now;
                allocateRuleInfo.UpdatedDate = DateTime.Now;

                //插入分配规则
                allocateRuleDA.InsertAllocateRule(db, myTrans, allocateRuleInfo, dataBaseID);
                identityvalue = allocateRuleInfo.AllocateRuleID;
                //插入审计信息
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // An insert audit passes null as the old object, so only the new values are
                // recorded.
                auditDataBLL.InsertAuditData<AllocateRuleInfo>(db, myTrans, null, allocateRuleInfo, AuditAction.Insert, pubParasInfo.UserID,  "ALLOCATE_RULE", dataBaseID[0]);

                //插入分配规则明细
                if (allocateRuleInfo.AllocateRuleDetailInfo != null && allocateRuleInfo.AllocateRuleDetailInfo.Count > 0)
                {
                    // Each line is checked by rule ID plus LineID; a duplicate line is reported
                    // instead of inserted, while the remaining lines still go through the same
                    // check.
                    for (int i = 0; i < allocateRuleInfo.AllocateRuleDetailInfo.Count; i++)
                    {
                        //主键唯一性检查
                        if (allocateRuleDetailDA.CheckAllocateRuleDetailIDUnique(db, myTrans,
                            allocateRuleInfo.AllocateRuleDetailInfo[i].AllocateRuleID,
                            allocateRuleInfo.AllocateRuleDetailInfo[i].LineID.ToString(), dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage(AlertMessageResource.F2440_002.ToString(), pubParasInfo.UserLanguage, new List<string> { allocateRuleInfo.AllocateRuleDetailInfo[i].AllocateRuleID, allocateRuleInfo.AllocateRuleDetailInfo[i].LineID.ToString() });
                        }
                        else
                        {
                            // Lines take the header's creator and updater, so the rule and its
                            // lines carry the same user.
                            allocateRuleInfo.AllocateRuleDetailInfo[i].CreatedBy = allocateRuleInfo.CreatedBy;
                            allocateRuleInfo.AllocateRuleDetailInfo[i].UpdatedBy = allocateRuleInfo.UpdatedBy;
                            allocateRuleInfo.AllocateRuleDetailInfo[i].CreatedDate = DateTime.Now;
                            allocateRuleInfo.AllocateRuleDetailInfo[i].UpdatedDate = DateTime.Now;

                            allocateRuleDetailDA.InsertAllocateRuleDetail(db, myTrans, allocateRuleInfo.AllocateRuleDetailInfo[i], dataBaseID);

                            auditDataBLL.InsertAuditData<AllocateRuleDetailInfo>(db, myTrans, null, allocateRuleInfo.AllocateRuleDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, "ALLOCATE_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // Commits only after every line has been handled; any exception before this point
                // reaches the catch, which rolls back and passes the exception to
                // CommonErrorHandler for logging.
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }

            return identityvalue;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj">待更新的信息，类型为AllocateRuleInfo</param>
        /// <returns>主键</returns>
        public string Update(object obj)
        {
            string identityvalue = string.Empty;

            try
            {
                AllocateRuleInfo allocateRuleInfo = obj as AllocateRuleInfo;

                // The old row is read before the update, outside any transaction, so the audit can
                // show the values that were replaced.
                AllocateRuleInfo auditOldInfo = allocateRuleDA.GetAllocateRuleByID(allocateRuleInfo.AllocateRuleID, dataBaseID[0]);

                // The audit and the returned ID follow only a positive row count; when no row
                // matched, an empty string is returned.
                if (allocateRuleDA.UpdateAllocateRule(allocateRuleInfo, dataBaseID) > 0)
                {
                    //插入审计信息
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<AllocateRuleInfo>(auditOldInfo, allocateRuleInfo, AuditAction.Update, pubParasInfo.UserID,  "ALLOCATE_RULE", dataBaseID[0]);

                    identityvalue = allocateRuleInfo.AllocateRuleID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }

            return identityvalue;
        }

        /// <summary>
        /// 删除
        /// </summary> 
        /// <param name="allocateRuleIDs">待删除的信息</param>
        /// <returns>主键</returns>
        public string Delete(List<string> allocateRuleIDs)
        {
            string deleteBackResult = string.Empty;
            // Old rows are read inside the same transaction before anything is deleted, because
            // after the delete there would be nothing left to audit.
            DataBase db = new DataBase();

            //Add the transaction begin here.
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction myTrans = connection.BeginTransaction();

            try
            {
                //Get all the old data for audit
                List<AllocateRuleInfo> allocateRuleInfoList = new List<AllocateRuleInfo>();
                AllocateRuleInfo tempDelete = null;

                foreach (string allocateRuleID in allocateRuleIDs)
                {
                    tempDelete = allocateRuleDA.GetAllocateRuleByID(db, myTrans, allocateRuleID, dataBaseID[0]);
                    // List positions follow allocateRuleIDs, which lets the audit loop pair
                    // allocateRuleInfoList[i] with allocateRuleIDs[i].
                    allocateRuleInfoList.Add(tempDelete);
                }

                //插入审计信息
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                //删除分配规则明细
                allocateRuleDetailDA.DeleteAllocateRuleDetail(db, myTrans, allocateRuleIDs, dataBaseID);

                //删除分配规则
                if (allocateRuleDA.DeleteAllocateRule(db, myTrans, allocateRuleIDs, dataBaseID) > 0)
                {
                    // Detail lines were deleted before the headers in the same transaction; each
                    // requested ID then gets a delete audit with null as the new object and is
                    // appended to the result.
                    for (int i = 0; i < allocateRuleIDs.Count; i++)
                    {
                        //插入审计信息
                        auditDataBLL.InsertAuditData<AllocateRuleInfo>(db, myTrans, allocateRuleInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID,  "ALLOCATE_RULE", dataBaseID[0]);
                        deleteBackResult += allocateRuleIDs[i] + ",";
                    }
                }
                myTrans.Commit();
            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Logging);
            }
            finally
            {
                connection.Close();
            }

            // Drops the trailing comma: deleting R1 and R2 builds "R1,R2," and returns "R1,R2";
            // when no row was deleted, the empty string is returned.
            if (deleteBackResult.Length > 0)
            {
                return deleteBackResult.Substring(0, deleteBackResult.Length - 1);
            }
            else
            {
                return "";
            }
        }

        #endregion
    }
}
