/*
 * Business-layer service for preallocate rules, where each rule header carries a list of detail
 * lines. The constructor resolves a database ID list from the warehouse code. Reads and audits
 * pass element 0 of that list, while some writes pass the whole list. GetInfoByID attaches the
 * detail lines to the header. Insert writes the header and then its details, and Delete removes
 * details and then headers, each in one transaction with an audit row per header and per detail
 * handled. Update works differently: it calls only the header update and audit, with no explicit
 * transaction or rollback.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// PreallocateRuleBLL类，处理PreallocateRule数据
    /// </summary>
    public class PreallocateRuleBLL : IBaseInfo
    {
        // IPreallocateRuleDA:PreallocateRule的业务接口对象
        private static readonly IPreallocateRuleDA preallocateRuleDA = DataAccess.CreatePreallocateRuleDA();
        //IPreallocateRuleDetailDA:PreallocateRuleDetail的业务接口对象
        private static readonly IPreallocateRuleDetailDA preallocateRuleDetailDA = DataAccess.CreatePreallocateRuleDetailDA();
        //commonMethod： 通用业务接口对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        //数据库连接ID
        private List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, and only after a successful lookup. It
        /// supplies user ID and language to the writes and is also passed to the detail-list reads.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public PreallocateRuleBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">获取数据库连接</param>
        public PreallocateRuleBLL(string currentWH)
        {

            // An empty warehouse code leaves dataBaseID null, and every method here indexes or
            // passes it.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数对象</param>
        public PreallocateRuleBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is read before any check, so a null argument throws here.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is replaced at once, so the field holds the caller's
                    // object.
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
        /// 获取所有PreallocateRule信息
        /// </summary>
        /// <returns>集合</returns>
        public DataSet GetAllInfo()
        {
            return preallocateRuleDA.GetAllPreallocateRule(dataBaseID[0]);
        }

        /// <summary>
        /// 通过检索条件获取PreallocateRule的信息
        /// </summary>
        /// <param name="obj">条件PreallocateRule查询实体对象</param>
        /// <returns>查询PreallocateRule结果集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            PreallocateRuleQueryEntity preallocateRuleQueryEntity = obj as PreallocateRuleQueryEntity;
            List<string> where = new List<string>();
            // All three filters, IsActive included, append the entered text unchanged after the
            // column name, with no quoting. The data layer decides how each clause is completed.
            if (!string.IsNullOrEmpty(preallocateRuleQueryEntity.PreallocateRuleID))
            {
                where.Add(" PREALLOCATE_RULE_ID " + preallocateRuleQueryEntity.PreallocateRuleID);
            }
            if (!string.IsNullOrEmpty(preallocateRuleQueryEntity.Descr))
            {
                where.Add(" DESCR " + preallocateRuleQueryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(preallocateRuleQueryEntity.IsActive))
            {
                where.Add(" IS_ACTIVE " + preallocateRuleQueryEntity.IsActive);
            }
            DataSet ds = preallocateRuleDA.GetPreallocateRuleByQueryList(where, preallocateRuleQueryEntity, dataBaseID[0]);
            return ds;

        }

        /// <summary>
        /// 查询PreallocateRule对象信息
        /// </summary>
        /// <param name="preallocateRuleID">PreallocateRuleID</param>
        /// <returns>PreallocateRule</returns>
        public object GetInfoByID(string preallocateRuleID)
        {
            //通过查询取得PreallocateRule
            PreallocateRuleInfo preallocateRuleInfo = preallocateRuleDA.GetPreallocateRuleByID(preallocateRuleID, dataBaseID[0]);
            // Details are loaded only when a header is found, so a missing ID returns null. The
            // detail read receives pubParasInfo, which is null when the string constructor was
            // used.
            if (preallocateRuleInfo != null)
            {
                preallocateRuleInfo.PreallocateRuleDetailInfos = preallocateRuleDetailDA.GetPreallocateRuleDetailListByID(preallocateRuleInfo.PreallocateRuleID, dataBaseID[0], pubParasInfo);
            }

            return preallocateRuleInfo;
        }

        /// <summary>
        /// 插入PreallocateRule信息
        /// </summary>
        /// <param name="obj">PreallocateRuleInfo</param>
        /// <returns>插入是否成功</returns>
        public string Insert(object obj)
        {
            // The connection and transaction are created before the try block, so errors there are
            // not rolled back or logged here.
            DataBase database = new DataBase();
            // 建立连接
            System.Data.Common.DbConnection dbConnection = database.connection;
            // 开启连接
            dbConnection.Open();
            // 开启事务
            DbTransaction tran = dbConnection.BeginTransaction();
            string preallocateRuleID = string.Empty;
            try
            {
                // The cast sits inside the try. A wrong argument type yields null, and the first
                // property access throws into the catch, which rolls back.
                PreallocateRuleInfo preallocateRuleInfo = obj as PreallocateRuleInfo;

                //检查ID是否存在
                if (preallocateRuleDA.CheckPreallocateRuleIDUnique(database, tran, preallocateRuleInfo.PreallocateRuleID, dataBaseID[0]))
                {
                    // If this duplicate alert throws, nothing from this call is committed.
                    PublicMethod.GetInstance().ShowAlertMessage("F2430_001", pubParasInfo.UserLanguage, new List<string>() { preallocateRuleInfo.PreallocateRuleID });
                }

                // The header's UpdatedBy is copied from its CreatedBy, and both dates are set from
                // the local clock.
                preallocateRuleInfo.UpdatedBy = preallocateRuleInfo.CreatedBy;
                preallocateRuleInfo.CreatedDate = System.DateTime.Now;
                preallocateRuleInfo.UpdatedDate = System.DateTime.Now;
                // The header insert receives the whole dataBaseID list, and its row count is not
                // checked before the audit is written.
                preallocateRuleDA.InsertPreallocateRule(database, tran, preallocateRuleInfo, dataBaseID);

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                auditDataBLL.InsertAuditData(database, tran, null, preallocateRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "PREALLOCATE_RULE", dataBaseID[0]);
                // The ID is taken here, after the header and its audit are written, but before any
                // details are processed.
                preallocateRuleID = preallocateRuleInfo.PreallocateRuleID;

                // Detail lines are handled in list order. If a line's (rule ID, line ID) pair
                // already exists, the alert is raised; if the alert does not throw, that line is
                // skipped and the rest are still inserted.
                if (preallocateRuleInfo.PreallocateRuleDetailInfos != null && preallocateRuleInfo.PreallocateRuleDetailInfos.Count > 0)
                {
                    for (int i = 0; i < preallocateRuleInfo.PreallocateRuleDetailInfos.Count; i++)
                    {
                        //检察唯一性
                        if (preallocateRuleDetailDA.CheckPreallocateRuleDetailIDUnique(database, tran, preallocateRuleInfo.PreallocateRuleDetailInfos[i].PreallocateRuleID, preallocateRuleInfo.PreallocateRuleDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            // The alert arguments are the detail's own rule ID and its LineID
                            // converted to a string.
                            PublicMethod.GetInstance().ShowAlertMessage("F2430_002", pubParasInfo.UserLanguage, new List<string>() { preallocateRuleInfo.PreallocateRuleDetailInfos[i].PreallocateRuleID, preallocateRuleInfo.PreallocateRuleDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            // Details take both their creator and their updater from
                            // pubParasInfo.UserID. The header instead copies UpdatedBy from
                            // CreatedBy.
                            preallocateRuleInfo.PreallocateRuleDetailInfos[i].CreatedDate = System.DateTime.Now;
                            preallocateRuleInfo.PreallocateRuleDetailInfos[i].UpdatedDate = System.DateTime.Now;
                            preallocateRuleInfo.PreallocateRuleDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            preallocateRuleInfo.PreallocateRuleDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            // Each detail is inserted and then audited under
                            // "PREALLOCATE_RULE_DETAIL", all in the same transaction as the
                            // header.
                            preallocateRuleDetailDA.InsertPreallocateRuleDetail(database, tran, preallocateRuleInfo.PreallocateRuleDetailInfos[i], dataBaseID);
                            auditDataBLL.InsertAuditData(database, tran, null, preallocateRuleInfo.PreallocateRuleDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "PREALLOCATE_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                }

                // The header and all inserted details commit together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();

                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            return preallocateRuleID;
        }

        /// <summary>
        /// 更新PreallocateRule信息
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>更新是否成功</returns>
        public string Update(object obj)
        {
            // Update opens no connection or transaction of its own. The read, update and audit
            // calls use overloads without a DataBase/transaction pair, and the catch has no
            // rollback.
            string preallocateRuleID = string.Empty;
            try
            {
                PreallocateRuleInfo preallocateRuleInfo = obj as PreallocateRuleInfo;
                // Only UpdatedDate is stamped here. UpdatedBy keeps whatever value the caller
                // supplied.
                preallocateRuleInfo.UpdatedDate = System.DateTime.Now;
                // The current header is read first so the audit can record the old values next to
                // the new ones.
                PreallocateRuleInfo preallocateRuleInfoTemp = preallocateRuleDA.GetPreallocateRuleByID(preallocateRuleInfo.PreallocateRuleID, dataBaseID[0]);
                // The ID is returned only when the update reports a positive row count.
                if (preallocateRuleDA.UpdatePreallocateRule(preallocateRuleInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(preallocateRuleInfoTemp, preallocateRuleInfo, AuditAction.Update, pubParasInfo.UserID, "PREALLOCATE_RULE", dataBaseID[0]);
                    preallocateRuleID = preallocateRuleInfo.PreallocateRuleID;
                }
            }
            catch (Exception ex)
            {
                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            return preallocateRuleID;
        }

        /// <summary>
        /// 删除PreallocateRule信息
        /// </summary>
        /// <param name="IDS">PreallocateRuleID集合</param>
        /// <returns>删除是否成功</returns>
        public string Delete(List<string> IDS)
        {
            string preallocateRuleIDs = string.Empty;
            // 建立连接
            DataBase database = new DataBase();
            DbConnection dbConnection = database.connection;

            dbConnection.Open();
            // 开启事务
            DbTransaction tran = dbConnection.BeginTransaction();
            try
            {
                List<PreallocateRuleInfo> preallocateRuleInfoList = new List<PreallocateRuleInfo>();
                PreallocateRuleInfo preallocateRuleInfoTemp = null;
                foreach (string preallocateRuleID in IDS)
                {
                    // Headers and their details are read before deleting, in IDS order, so
                    // preallocateRuleInfoList[k] pairs with IDS[k].
                    preallocateRuleInfoTemp = preallocateRuleDA.GetPreallocateRuleByID(database, tran, preallocateRuleID, dataBaseID[0]);
                    // If the header read returns null, assigning its detail list throws, and the
                    // catch rolls back the whole batch.
                    preallocateRuleInfoTemp.PreallocateRuleDetailInfos = preallocateRuleDetailDA.GetPreallocateRuleDetailListByID(database, tran, preallocateRuleID, dataBaseID[0], pubParasInfo);
                    preallocateRuleInfoList.Add(preallocateRuleInfoTemp);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                //通过IDS删除明细
                preallocateRuleDetailDA.DeletePreallocateRuleDetail(database, tran, IDS, dataBaseID);

                //通过IDS删除主表
                preallocateRuleDA.DeletePreallocateRule(database, tran, IDS, dataBaseID);

                // Neither delete's row count is checked. For every requested ID, this loop writes
                // a header audit and one audit per pre-read detail line.
                for (int k = 0; k < IDS.Count; k++)
                {
                    auditDataBLL.InsertAuditData(database, tran, preallocateRuleInfoList[k], null, AuditAction.Delete, pubParasInfo.UserID, "PREALLOCATE_RULE", dataBaseID[0]);
                    if (preallocateRuleInfoList[k].PreallocateRuleDetailInfos != null && preallocateRuleInfoList[k].PreallocateRuleDetailInfos.Count > 0)
                    {
                        for (int i = 0; i < preallocateRuleInfoList[k].PreallocateRuleDetailInfos.Count; i++)
                        {
                            auditDataBLL.InsertAuditData(database, tran, preallocateRuleInfoList[k].PreallocateRuleDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "PREALLOCATE_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                    // IDs are joined with commas, and the trailing comma is removed at the end.
                    preallocateRuleIDs = preallocateRuleIDs + IDS[k] + ",";
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                //日志出力
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            // An empty result comes from an empty IDS list or from an exception before the loop
            // appended anything. Otherwise, for example, ["R1","R2"] returns "R1,R2".
            if (preallocateRuleIDs.Length > 0)
            {
                return preallocateRuleIDs.Substring(0, preallocateRuleIDs.Length - 1);
            }
            else
            {
                return "";
            }
        }
    }
}
