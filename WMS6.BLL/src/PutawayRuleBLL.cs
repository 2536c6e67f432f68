/*
 * Manages putaway rule headers and their detail lines in one warehouse database. GetInfoByID reads
 * a header and attaches its detail list. Insert and Delete open their own connection and run all
 * header, detail and audit writes in one transaction, which is committed at the end or rolled back
 * and logged on an exception. Update writes only the header, without a transaction. Each write is
 * followed by an audit entry holding the old and new objects, with null for the side that does not
 * exist, and the audit calls take the user ID from pubParasInfo, so writes need the PubParasInfo
 * constructor.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 到库位策略表
    /// </summary>
    public class PutawayRuleBLL : IBaseInfo
    {
        /// <summary>
        /// Header and detail data-access objects are static and shared by all instances.
        /// </summary>
        private static readonly IPutawayRuleDA putawayRuleDA = DataAccess.CreatePutawayRule();
        private static readonly IPutawayRuleDetailDA putawayDetailRuleDA = DataAccess.CreatePutawayRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null until a warehouse constructor's lookup succeeds; every method below reads element 0
        /// or passes the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the parameter-object constructor; the user ID and language used by the write
        /// methods come from here.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        
        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public PutawayRuleBLL()
        {
        }

        /// <summary>
        /// 带有仓库号的构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public PutawayRuleBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result gives alert C001; an empty warehouse code gives C002.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 带有仓库号和语言的构造函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public PutawayRuleBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field keeps a reference to the caller's object.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion
        #region 实现接口（查询、新增、修改、删除）
        public DataSet GetAllInfo()
        {
            DataSet ds = putawayRuleDA.GetAllPutawayRule(dataBaseID[0]);
            return ds;
        }

        public DataSet GetInfoByQueryEntity(object obj)
        {
            PutawayRuleQueryEntity putawayRuleQueryInfo = obj as PutawayRuleQueryEntity;
            List<string> sqlQuery = new List<string>();
            if (!string.IsNullOrEmpty(putawayRuleQueryInfo.PutawayRuleID))
            {
                // The value carries its own comparison after the column name: a PutawayRuleID of
                // "= 'R1'" gives " PUTAWAY_RULE_ID = 'R1'".
                sqlQuery.Add(" PUTAWAY_RULE_ID "+putawayRuleQueryInfo.PutawayRuleID);
            }
            if (!string.IsNullOrEmpty(putawayRuleQueryInfo.Descr))
            {
                sqlQuery.Add(" DESCR "+putawayRuleQueryInfo.Descr);
            }
            if (!string.IsNullOrEmpty(putawayRuleQueryInfo.IsActive))
            {
                sqlQuery.Add(" IS_ACTIVE "+putawayRuleQueryInfo.IsActive);
            }
            DataSet ds = putawayRuleDA.GetPutawayRuleByQueryList(sqlQuery,putawayRuleQueryInfo,dataBaseID[0]);
            return ds;
        }

        public object GetInfoByID(string putawayRuleID)
        {
            PutawayRuleInfo putawayRuleInfo = putawayRuleDA.GetPutawayRuleByID(putawayRuleID, dataBaseID[0]);
            // Details are fetched only when the header exists; an unknown ID returns null without
            // a detail lookup.
            if (putawayRuleInfo != null)
            {
                putawayRuleInfo.PutawayRuleDetailInfo = putawayDetailRuleDA.GetPutawayRuleDetailListByID(putawayRuleID, dataBaseID[0], pubParasInfo);
            }
            return putawayRuleInfo;
        }
        
        public string Insert(object obj)
        {
            // db and tran are passed to every data-access and audit call below, so all writes
            // share one connection and commit or roll back together.
            DataBase db = new DataBase();
            DbConnection dc = db.connection;
            dc.Open();
            DbTransaction tran = dc.BeginTransaction();

            string putawayruleID = string.Empty;
            try
            {
                PutawayRuleInfo putawayRuleInfo = obj as PutawayRuleInfo;
                // When the check returns true, alert F2410_001 is raised with the rule ID as its
                // message argument.
                if (putawayRuleDA.CheckPutawayRuleIDUnique(db, tran, putawayRuleInfo.PutawayRuleID, dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2410_001", pubParasInfo.UserLanguage, new List<string>() { putawayRuleInfo.PutawayRuleID });
                }
                // The header's updater is copied from the CreatedBy it arrived with. Both
                // timestamps come from the local clock.
                putawayRuleInfo.UpdatedBy = putawayRuleInfo.CreatedBy;
                putawayRuleInfo.CreatedDate = System.DateTime.Now;
                putawayRuleInfo.UpdatedDate = System.DateTime.Now;
                putawayRuleDA.InsertPutawayRule(db, tran, putawayRuleInfo, dataBaseID);
                AuditDataBLL auditBLL = new AuditDataBLL();
                // The old value is null because the row is new.
                auditBLL.InsertAuditData<PutawayRuleInfo>(db, tran, null, putawayRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "PUTAWAY_RULE", dataBaseID[0]);
                // The ID is captured only after the header insert and its audit entry.
                putawayruleID = putawayRuleInfo.PutawayRuleID;
                if (putawayRuleInfo.PutawayRuleDetailInfo != null && putawayRuleInfo.PutawayRuleDetailInfo.Count > 0)
                {
                    // Each line is checked by its own PutawayRuleID and LineID, not by the
                    // header's ID.
                    for (int i = 0; i < putawayRuleInfo.PutawayRuleDetailInfo.Count; i++)
                    {
                        if (putawayDetailRuleDA.CheckPutawayRuleDetailIDUnique(db, tran, putawayRuleInfo.PutawayRuleDetailInfo[i].PutawayRuleID, putawayRuleInfo.PutawayRuleDetailInfo[i].LineID.ToString(), dataBaseID[0]))
                        {
                            // When the check returns true, alert F2410_002 names the rule and
                            // line, and that line takes no insert branch.
                            WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F2410_002", pubParasInfo.UserLanguage, new List<string>() { putawayRuleInfo.PutawayRuleDetailInfo[i].PutawayRuleID, putawayRuleInfo.PutawayRuleDetailInfo[i].LineID.ToString() });
                        }
                        else
                        {
                            putawayRuleInfo.PutawayRuleDetailInfo[i].CreatedDate = System.DateTime.Now;
                            putawayRuleInfo.PutawayRuleDetailInfo[i].UpdatedDate = System.DateTime.Now;
                            // Detail lines take creator and updater from the current user, whereas
                            // the header keeps its incoming CreatedBy.
                            putawayRuleInfo.PutawayRuleDetailInfo[i].CreatedBy = pubParasInfo.UserID;
                            putawayRuleInfo.PutawayRuleDetailInfo[i].UpdatedBy = pubParasInfo.UserID;
                            putawayDetailRuleDA.InsertPutawayRuleDetail(db, tran, putawayRuleInfo.PutawayRuleDetailInfo[i], dataBaseID);
                            auditBLL.InsertAuditData<PutawayRuleDetailInfo>(db, tran, null, putawayRuleInfo.PutawayRuleDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, "PUTAWAY_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // The commit comes only after every line is done, so an exception before it also
                // undoes the header.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // The whole batch is rolled back and the error logged rather than rethrown;
                // finally closes the connection either way.
                tran.Rollback();
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }
            finally
            {
                dc.Close();
            }
            return putawayruleID;
        }

        public string Update(object obj)
        {
            string putawayruleID = string.Empty;
            try
            {
                PutawayRuleInfo putawayRuleInfo = obj as PutawayRuleInfo;
                // The stored row is read first so that the audit entry can record the old and new
                // values.
                PutawayRuleInfo oldputawayRuleInfo = putawayRuleDA.GetPutawayRuleByID(putawayRuleInfo.PutawayRuleID, dataBaseID[0]);
                // Only the header is written and detail lines are left as they are. When zero rows
                // are affected, no audit entry is written and the returned ID stays empty.
                if (putawayRuleDA.UpdatePutawayRule(putawayRuleInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<PutawayRuleInfo>(oldputawayRuleInfo, putawayRuleInfo, AuditAction.Update, pubParasInfo.UserID, "PUTAWAY_RULE", dataBaseID[0]);
                    putawayruleID = putawayRuleInfo.PutawayRuleID;
                }
            }
            catch (Exception ex)
            {
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }

            return putawayruleID;
        }

        public string Delete(List<string> IDS)
        {
            string PutawayRuleIDS = string.Empty;
            DataBase db = new DataBase();
            DbConnection dc = db.connection;
            dc.Open();
            DbTransaction tran = dc.BeginTransaction();

            try
            {                
                // Snapshots are taken before deleting, because the audit entries need the removed
                // headers and lines.
                List <PutawayRuleInfo> putawayruleList = new List <PutawayRuleInfo > ();
                PutawayRuleInfo putawayruleInfo = null;
                foreach (string id in IDS) 
                {
                    putawayruleInfo = putawayRuleDA.GetPutawayRuleByID(db, tran, id, dataBaseID[0]);
                    // If the header lookup returns null, this assignment throws and the catch
                    // rolls back the batch.
                    putawayruleInfo.PutawayRuleDetailInfo = putawayDetailRuleDA.GetPutawayRuleDetailListByID(db, tran, id, dataBaseID[0], pubParasInfo);
                    putawayruleList.Add(putawayruleInfo);
                }
                AuditDataBLL auditBLL = new AuditDataBLL();
                
                // Detail lines go before headers, each with one call covering the whole ID list.
                putawayDetailRuleDA.DeletePutawayRuleDetail(db, tran, IDS, dataBaseID);

                putawayRuleDA.DeletePutawayRule(db, tran, IDS, dataBaseID);
               
                for (int i = 0; i < IDS.Count; i++)
                {
                    // Index i pairs IDS[i] with putawayruleList[i]; this holds because the list
                    // was filled by iterating IDS in order.
                    auditBLL.InsertAuditData<PutawayRuleInfo>(db, tran, putawayruleList[i], null, AuditAction.Delete, pubParasInfo.UserID, "PUTAWAY_RULE", dataBaseID[0]);
                    if (putawayruleList[i].PutawayRuleDetailInfo != null && putawayruleList[i].PutawayRuleDetailInfo.Count > 0)
                    {
                        for (int j = 0; j < putawayruleList[i].PutawayRuleDetailInfo.Count; j++)
                        { 
                            // Each removed detail line gets its own audit entry under the detail
                            // table name.
                            auditBLL.InsertAuditData<PutawayRuleDetailInfo>(db, tran, putawayruleList[i].PutawayRuleDetailInfo[j], null, AuditAction.Delete, pubParasInfo.UserID, "PUTAWAY_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                    // Builds a comma-separated list that ends with a trailing comma.
                    PutawayRuleIDS = PutawayRuleIDS + IDS[i] + ",";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }
            finally
            {
                dc.Close();
            }
            if (PutawayRuleIDS.Length > 0)
            {
                // The trailing comma is cut: IDS ["R1", "R2"] builds "R1,R2," and returns "R1,R2",
                // while an empty IDS returns "".
                return PutawayRuleIDS.Substring(0, PutawayRuleIDS.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
