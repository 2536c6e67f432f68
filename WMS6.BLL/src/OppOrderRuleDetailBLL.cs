/*
 * Reads and writes the detail lines of an order rule, each one keyed by a rule ID plus a line ID,
 * through a data-access object that is created once and shared by all instances. A constructor
 * first turns the current warehouse into a list of database IDs, and each method then reads or
 * writes against that list. Insert, update and delete each open their own connection and
 * transaction. Insert and delete also write audit rows that carry the user ID from the stored
 * session parameters. When one of these writes throws, the exception goes to the common error
 * handler, the transaction is rolled back where a catch does so, and the caller gets an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.QueryEntity;
using WMS6.DataEntity;

namespace WMS6.BLL
{
    public class OppOrderRuleDetailBLL
    {
        /// <summary>
        /// The data-access factory creates this once per process, and every instance of the class
        /// shares it.
        /// </summary>
        private static readonly IOppOrderRuleDetailDA oppOrderRuleDetailDA = DataAccess.CreateOppOrderRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs found for the current warehouse. It stays null after the
        /// parameterless constructor, after an empty warehouse, or after a failed lookup. Every
        /// method reads element [0], so one of the other constructors has to have succeeded first.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, and only when database IDs were found. The
        /// audit calls below read UserID from it, so the write methods depend on that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public OppOrderRuleDetailBLL()
        {

        }

        /// <summary>
        /// A null or empty warehouse raises alert C002 and skips the lookup. A null lookup result
        /// raises alert C001. Neither path stores session parameters.
        /// </summary>
        public OppOrderRuleDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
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
        /// This runs the same checks as the string constructor, but it shows its alerts in the
        /// caller's language. On success it keeps a reference to the caller's parameter object for
        /// the later audit calls.
        /// </summary>
        public OppOrderRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID==null)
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
        #region IBaseDetailInfo 成员

        public DataSet GetAllDetailInfo()
        {
            return oppOrderRuleDetailDA.GetAllOppOrderRuleDetail(dataBaseID[0]);
        }

        /// <summary>
        /// Each filter that is not empty adds one entry: a column name followed by the raw value,
        /// separated by a space. For example, OppOrderRuleID "R1" and IsActive "Y", with everything
        /// else empty, give [" OPP_ORDER_RULE_ID R1", " IS_ACTIVE Y"]. If every filter is empty,
        /// the list is empty. The list and the entity are passed on together, and the data-access
        /// call decides how to apply them.
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(OppOrderRuleDetailQueryEntity oppOrderRuleDetailQuery)
        {
            List<string> queryParams = new List<string>();
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.OppOrderRuleID))
            {
                queryParams.Add(" OPP_ORDER_RULE_ID " + oppOrderRuleDetailQuery.OppOrderRuleID);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.LineID))
            {
                queryParams.Add(" LINE_ID " + oppOrderRuleDetailQuery.LineID);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.OppOrderStrategy))
            {
                queryParams.Add(" OPP_ORDER_STRATEGY " + oppOrderRuleDetailQuery.OppOrderStrategy);
            } 
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.PriorityFrom))
            {
                queryParams.Add(" PRIORITY_FROM " + oppOrderRuleDetailQuery.PriorityFrom);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.PriorityTo))
            {
                queryParams.Add(" PRIORITY_TO " + oppOrderRuleDetailQuery.PriorityTo);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.OrderDateStartDays))
            {
                queryParams.Add(" ORDER_DATE_START_DAYS " + oppOrderRuleDetailQuery.OrderDateStartDays);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.OrderDateEndDays))
            {
                queryParams.Add(" ORDER_DATE_END_DAYS " + oppOrderRuleDetailQuery.OrderDateEndDays);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.ReqShipDateStartDays))
            {
                queryParams.Add(" REQ_SHIP_DATE_START_DAYS " + oppOrderRuleDetailQuery.ReqShipDateStartDays);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.ReqShipDateEndDays))
            {
                queryParams.Add(" REQ_SHIP_DATE_END_DAYS " + oppOrderRuleDetailQuery.ReqShipDateEndDays);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.OrderTypeInclude))
            {
                queryParams.Add(" ORDER_TYPE_INCLUDE " + oppOrderRuleDetailQuery.OrderTypeInclude);
            }
            if (!string.IsNullOrEmpty(oppOrderRuleDetailQuery.IsActive))
            {
                queryParams.Add(" IS_ACTIVE " + oppOrderRuleDetailQuery.IsActive);
            }

            DataSet ds = oppOrderRuleDetailDA.GetOppOrderRuleDetailByQueryList(queryParams, oppOrderRuleDetailQuery, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID获取子表信息
        /// </summary>
        public List<OppOrderRuleDetailInfo> GetDetailInfoListByID(string mainID)
        {
            // mainID is the rule ID, and every detail line under it is returned. This read runs
            // outside any transaction.
            List<OppOrderRuleDetailInfo> oppOrderRuleDetailInfoList = oppOrderRuleDetailDA.GetOppOrderRuleDetailListByID(mainID, dataBaseID[0]);
            return oppOrderRuleDetailInfoList;
        }

        /// <summary>
        /// 根据ID获取子表单笔信息
        /// </summary>
        public OppOrderRuleDetailInfo GetDetailInfoByID(string mainID,string lineID)
        {
            // Looks up a single line by the rule ID and the line ID together.
            return oppOrderRuleDetailDA.GetOppOrderRuleDetailByID(mainID, lineID, dataBaseID[0]);
        }

        /// <summary>
        /// 添加子表信息(单笔)
        /// </summary>
        public string InsertDetail(object obj)
        {

            // The finally block closes this connection whether the transaction commits or rolls
            // back.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnValue = string.Empty;

            try
            {
                // If obj is any other type, the as cast gives null. The uniqueness check then
                // throws, which ends in a rollback and an empty return.
                OppOrderRuleDetailInfo oppOrderRuleDetailInfo = obj as OppOrderRuleDetailInfo;

                // True means a row with this rule ID and line ID already exists. Throwing here
                // sends control to the catch, so nothing is inserted and the caller gets an empty
                // string.
                if (oppOrderRuleDetailDA.CheckOppOrderRuleDetailIDUnique(db, trans, oppOrderRuleDetailInfo.OppOrderRuleID, oppOrderRuleDetailInfo.LineID.ToString(), dataBaseID[0]))
                {
                    throw new Exception("OppOrderRuleID:" + oppOrderRuleDetailInfo.OppOrderRuleID + ",LineID:" + oppOrderRuleDetailInfo.LineID.ToString() + ",已经存在,请重新输入!");
                }

                // The creator is also recorded as the first updater. Both timestamps come from the
                // local clock at the moment of the insert.
                oppOrderRuleDetailInfo.UpdatedBy = oppOrderRuleDetailInfo.CreatedBy;
                oppOrderRuleDetailInfo.CreatedDate = DateTime.Now;
                oppOrderRuleDetailInfo.UpdatedDate = DateTime.Now;

                // The audit row and the returned rule ID follow only when the insert reports at
                // least one affected row. Otherwise the transaction still commits and the result
                // stays empty.
                if (oppOrderRuleDetailDA.InsertOppOrderRuleDetail(db, trans, oppOrderRuleDetailInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    // The audit write uses the same transaction, so if it throws, the insert is
                    // rolled back too. The old value is null because the record is new.
                    auditDataBll.InsertAuditData<OppOrderRuleDetailInfo>(db, trans, null, oppOrderRuleDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "OPP_ORDER_RULE_DETAIL", dataBaseID[0]);
                    returnValue = oppOrderRuleDetailInfo.OppOrderRuleID;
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
            return returnValue;
        }

        /// <summary>
        /// 更新子表信息(单笔)
        /// </summary>
        public string UpdateDetail(object obj)
        {
            string returnValue = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                OppOrderRuleDetailInfo newOppOrderRuleDetailInfo = obj as OppOrderRuleDetailInfo;

                //设置修改时间
                newOppOrderRuleDetailInfo.UpdatedDate = DateTime.Now;

                // The current row is read before the update, so the audit can record both the old
                // and the new values.
                OppOrderRuleDetailInfo oldOppOrderRuleDetailInfo = oppOrderRuleDetailDA.GetOppOrderRuleDetailByID(db, trans, newOppOrderRuleDetailInfo.OppOrderRuleID, newOppOrderRuleDetailInfo.LineID.ToString(), dataBaseID[0]);

                if (oppOrderRuleDetailDA.UpdateOppOrderRuleDetail(newOppOrderRuleDetailInfo, dataBaseID) > 0)
                {
                    //插入审计数据表
                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    auditDataBll.InsertAuditData<OppOrderRuleDetailInfo>(oldOppOrderRuleDetailInfo, newOppOrderRuleDetailInfo, AuditAction.Update, pubParasInfo.UserID, "OPP_ORDER_RULE_DETAIL", dataBaseID[0]);
                    // On success the rule ID is returned, taken from the row as it was read before
                    // the update.
                    returnValue = oldOppOrderRuleDetailInfo.OppOrderRuleID;

                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// 删除子表信息(单笔)
        /// </summary>
        public string DeleteDetail(List<string> oppOrderRuleIDs, List<string> LineIDs)
        {
            string returnValue = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Every row is loaded before the delete because the audit entries need their
                // contents afterwards. The list stays aligned by index with the ID lists.
                List<OppOrderRuleDetailInfo> oppOrderRuleDetailInfoList = new List<OppOrderRuleDetailInfo>();
                OppOrderRuleDetailInfo oppOrderRuleDetailInfo = null;
                // The two lists are paired by position: entry i of each names one line. LineIDs
                // needs at least as many entries as oppOrderRuleIDs, otherwise the indexing throws
                // and everything rolls back.
                for (int i = 0; i < oppOrderRuleIDs.Count; i++)
                {
                    oppOrderRuleDetailInfo = oppOrderRuleDetailDA.GetOppOrderRuleDetailByID(db, trans, oppOrderRuleIDs[i], LineIDs[i], dataBaseID[0]);
                    oppOrderRuleDetailInfoList.Add(oppOrderRuleDetailInfo);
                }

                //插入审计数据表
                AuditDataBLL auditDataBll = new AuditDataBLL();
                // One call deletes every pair. Audit rows and the result string are produced only
                // when it reports affected rows.
                if (oppOrderRuleDetailDA.DeleteOppOrderRuleDetail(db, trans, oppOrderRuleIDs, LineIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < oppOrderRuleIDs.Count; i++)
                    {
                        auditDataBll.InsertAuditData<OppOrderRuleDetailInfo>(db, trans, oppOrderRuleDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "OPP_ORDER_RULE_DETAIL", dataBaseID);
                        // The rule ID is appended once for each deleted line. For example, IDs
                        // ["R1","R1"] build "R1,R1,".
                        returnValue = returnValue + oppOrderRuleIDs[i] + ",";
                    }
                    // This drops the trailing comma, so "R1,R1," becomes "R1,R1".
                    returnValue = returnValue.Substring(0, returnValue.Length - 1);
                }
                // The transaction commits even when nothing was deleted, and in that case the
                // result is empty.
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

            return returnValue;
        }
        #endregion

        
    }
}
