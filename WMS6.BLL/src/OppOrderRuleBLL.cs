/*
 * Business logic for opp order rules, each a header record with a list of detail lines. Reads use
 * the first database ID, and GetInfoByID attaches the detail list to the header it loads. Insert
 * and Delete handle the header and its details in one transaction, with an audit entry for each
 * record, while Update changes only the header. The write methods read UserID from pubParasInfo,
 * so they need the PubParasInfo constructor to have succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class OppOrderRuleBLL
    {
        /// <summary>
        /// Header and detail data access are separate objects; every method that touches detail
        /// lines uses both.
        /// </summary>
        private static readonly IOppOrderRuleDA oppOrderRuleDA = DataAccess.CreateOppOrderRuleDA();
        private static readonly IOppOrderRuleDetailDA oppOrderRuleDetailDA = DataAccess.CreateOppOrderRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Element 0 is used for reads and audits, and the whole list for inserts and deletes; it
        /// stays null if the warehouse lookup did not run or failed.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        #region InitializeComponent
        public OppOrderRuleBLL()
        {
        }

        public OppOrderRuleBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (this.dataBaseID == null)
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
        /// Shows alert C002 for an empty warehouse code and C001 for a failed lookup, in the user's
        /// language; the parameters are kept only on success.
        /// </summary>
        public OppOrderRuleBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }
        #endregion

        #region GetAllInfo
        public DataSet GetAllInfo()
        {
            return oppOrderRuleDA.GetAllOppOrderRule(this.dataBaseID[0]);
        }
        #endregion

        #region GetIndexInfoByQueryEntity
        /// <summary>
        /// Values are appended after the column names with no operator, so each field must include
        /// its own comparison, e.g. IsActive "= 'Y'" gives " IS_ACTIVE = 'Y'".
        /// </summary>
        public DataSet GetInfoByQueryEntity(OppOrderRuleQueryEntity oppOrderRuleQuery)
        {
            List<string> sqlWhere = new List<string>();


            if (!string.IsNullOrEmpty(oppOrderRuleQuery.OppOrderRuleID))
            {
                sqlWhere.Add(" OPP_ORDER_RULE_ID " + oppOrderRuleQuery.OppOrderRuleID);
            }

            if (!string.IsNullOrEmpty(oppOrderRuleQuery.Descr))
            {
                sqlWhere.Add(" DESCR " + oppOrderRuleQuery.Descr);
            }

            if (!string.IsNullOrEmpty(oppOrderRuleQuery.IsActive))
            {
                sqlWhere.Add(" IS_ACTIVE " + oppOrderRuleQuery.IsActive);

            }

            if (!string.IsNullOrEmpty(oppOrderRuleQuery.SystemCreated))
            {
                sqlWhere.Add(" SYSTEM_CREATED " + oppOrderRuleQuery.SystemCreated);
            }

            DataSet oppOrderRuleDataSet = oppOrderRuleDA.GetOppOrderRuleByQueryList(sqlWhere, oppOrderRuleQuery, this.dataBaseID[0]);

            return oppOrderRuleDataSet;
        }
        #endregion


        #region GetInfoByID
        /// <summary>
        /// Returns null when no header is found. Otherwise the header is returned with its detail
        /// lines, loaded by the same rule ID in a separate call outside any transaction.
        /// </summary>
        public OppOrderRuleInfo GetInfoByID(string oppOrderRuleID)
        {

            OppOrderRuleInfo oppOrderRuleInfo = oppOrderRuleDA.GetOppOrderRuleByID(oppOrderRuleID, this.dataBaseID[0]);

            if (oppOrderRuleInfo != null)
            {
                oppOrderRuleInfo.OppOrderRuleDetailInfos = oppOrderRuleDetailDA.GetOppOrderRuleDetailListByID(oppOrderRuleID, this.dataBaseID[0]);

            }
            return oppOrderRuleInfo;
        }
        #endregion

        #region Insert
        public string Insert(object obj)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                OppOrderRuleInfo oppOrderRuleInfo = obj as OppOrderRuleInfo;

                // Aborts the whole insert when the rule ID is already present, according to the
                // thrown message.
                if (oppOrderRuleDA.CheckOppOrderRuleIDUnique(db, tran, oppOrderRuleInfo.OppOrderRuleID, this.dataBaseID[0]))
                {
                    throw new Exception("OppOrderRuleID:" + oppOrderRuleInfo.OppOrderRuleID + "已经存在,请重新输入!");
                }
                oppOrderRuleInfo.UpdatedBy = oppOrderRuleInfo.CreatedBy;
                oppOrderRuleInfo.CreatedDate = DateTime.Now;
                oppOrderRuleInfo.UpdatedDate = DateTime.Now;
                //调用DA插入数据
                oppOrderRuleDA.InsertOppOrderRule(db, tran, oppOrderRuleInfo, this.dataBaseID);

                //添加审核记录
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The header is audited right after its insert; this path does not check the
                // insert's affected-row count.
                auditDataBLL.InsertAuditData<OppOrderRuleInfo>(db, tran, null, oppOrderRuleInfo, AuditAction.Insert, this.pubParasInfo.UserID, "OPP_ORDER_RULE", this.dataBaseID[0]);

                // The ID is set before the details are processed, and a failure in any detail
                // still rolls back the header insert.
                ret = oppOrderRuleInfo.OppOrderRuleID;

                // A null or empty detail list inserts the header alone.
                if (oppOrderRuleInfo.OppOrderRuleDetailInfos != null && oppOrderRuleInfo.OppOrderRuleDetailInfos.Count > 0)
                {
                    for (int i = 0; i < oppOrderRuleInfo.OppOrderRuleDetailInfos.Count; i++)
                    {
                        // Checks each detail line by its own OppOrderRuleID and its LineID as
                        // text; a duplicate line throws and rolls back the whole insert, header
                        // included.
                        if (oppOrderRuleDetailDA.CheckOppOrderRuleDetailIDUnique(db, tran, oppOrderRuleInfo.OppOrderRuleDetailInfos[i].OppOrderRuleID,
                                    oppOrderRuleInfo.OppOrderRuleDetailInfos[i].LineID.ToString(), this.dataBaseID[0]))
                        {
                            throw new Exception("OppOrderRuleID:" + oppOrderRuleInfo.OppOrderRuleDetailInfos[i].OppOrderRuleID
                                + ",LineID:" + oppOrderRuleInfo.OppOrderRuleDetailInfos[i].LineID
                                + ",已经存在,请重新输入!");
                        }


                        // Detail lines take their creator and updater from the header, and at this
                        // point both equal the header's CreatedBy.
                        oppOrderRuleInfo.OppOrderRuleDetailInfos[i].CreatedBy = oppOrderRuleInfo.CreatedBy;
                        oppOrderRuleInfo.OppOrderRuleDetailInfos[i].UpdatedBy = oppOrderRuleInfo.UpdatedBy;
                        oppOrderRuleInfo.OppOrderRuleDetailInfos[i].CreatedDate = DateTime.Now;
                        oppOrderRuleInfo.OppOrderRuleDetailInfos[i].UpdatedDate = DateTime.Now;

                        //调用DA插入数据
                        oppOrderRuleDetailDA.InsertOppOrderRuleDetail(db, tran, oppOrderRuleInfo.OppOrderRuleDetailInfos[i], this.dataBaseID);

                        //添加审核记录
                        auditDataBLL.InsertAuditData<OppOrderRuleDetailInfo>(db, tran, null, oppOrderRuleInfo.OppOrderRuleDetailInfos[i], AuditAction.Insert, this.pubParasInfo.UserID, "OPP_ORDER_RULE_DETAIL", this.dataBaseID[0]);
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }
        #endregion

        #region Update
        /// <summary>
        /// Runs without an explicit transaction. The old header is read, the header updated and the
        /// audit written through overloads that take no connection or transaction. Detail lines are
        /// not touched, and errors go to the handler with no rollback step.
        /// </summary>
        public string Update(object obj)
        {
            string ret = string.Empty;

            try
            {
                OppOrderRuleInfo oppOrderRuleInfo = obj as OppOrderRuleInfo;


                oppOrderRuleInfo.UpdatedDate = DateTime.Now;

                // UpdatedBy is overwritten with the current user, whatever value the caller set.
                oppOrderRuleInfo.UpdatedBy = this.pubParasInfo.UserID;

                // Read before the update so the audit entry has the old values.
                OppOrderRuleInfo oldOppOrderRuleInfo = oppOrderRuleDA.GetOppOrderRuleByID(oppOrderRuleInfo.OppOrderRuleID, this.dataBaseID[0]);

                // The audit entry and the returned ID both depend on the update reporting affected
                // rows.
                if (oppOrderRuleDA.UpdateOppOrderRule(oppOrderRuleInfo, this.dataBaseID) > 0)
                {
                    //添加审核记录
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<OppOrderRuleInfo>(oldOppOrderRuleInfo, oppOrderRuleInfo, AuditAction.Update, this.pubParasInfo.UserID, "OPP_ORDER_RULE", this.dataBaseID[0]);


                    ret = oppOrderRuleInfo.OppOrderRuleID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            return ret;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes the headers and their details for all given IDs in one transaction and returns
        /// the IDs joined by commas, e.g. ["R1","R2"] gives "R1,R2".
        /// </summary>
        public string Delete(List<string> IDS)
        {
            string ret = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //调用DA
                List<OppOrderRuleInfo> oppOrderRuleInfos = new List<OppOrderRuleInfo>();
                OppOrderRuleInfo oppOrderRuleInfo = null;
                foreach (string ID in IDS)
                {
                    // The header and its details are read on the transaction before anything is
                    // removed, so the audit entries hold the deleted values. If the header lookup
                    // returned null, the next line would throw and the whole delete would roll
                    // back.
                    oppOrderRuleInfo = oppOrderRuleDA.GetOppOrderRuleByID(db, tran, ID, this.dataBaseID[0]);

                    oppOrderRuleInfo.OppOrderRuleDetailInfos = oppOrderRuleDetailDA.GetOppOrderRuleDetailListByID(db, tran, ID, this.dataBaseID[0]);

                    oppOrderRuleInfos.Add(oppOrderRuleInfo);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Detail rows are deleted before the header rows for the same IDs; neither
                // delete's affected-row count is checked.
                oppOrderRuleDetailDA.DeleteOppOrderRuleDetail(db, tran, IDS, this.dataBaseID);

                oppOrderRuleDA.DeleteOppOrderRule(db, tran, IDS, this.dataBaseID);


                // Every requested ID gets one header delete audit, followed by one audit entry for
                // each detail line read earlier.
                for (int i = 0; i < IDS.Count; i++)
                {

                    //添加审核记录
                    
                    auditDataBLL.InsertAuditData<OppOrderRuleInfo>(db, tran, oppOrderRuleInfos[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "OPP_ORDER_RULE", this.dataBaseID[0]);

                    if (oppOrderRuleInfos[i].OppOrderRuleDetailInfos != null && oppOrderRuleInfos[i].OppOrderRuleDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < oppOrderRuleInfos[i].OppOrderRuleDetailInfos.Count; j++)
                        {
                            //添加审核记录
                            auditDataBLL.InsertAuditData<OppOrderRuleDetailInfo>(db, tran, oppOrderRuleInfos[i].OppOrderRuleDetailInfos[j], null, AuditAction.Delete, this.pubParasInfo.UserID, "OPP_ORDER_RULE_DETAIL", this.dataBaseID[0]);
                        }
                    }


                    ret += IDS[i] + ",";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Source);
            }
            finally
            {
                conn.Close();
            }
            // Trims the trailing comma only when something was appended, so an empty IDS list
            // returns an empty string.
            if (ret.Length > 0)
                return ret.Substring(0, ret.Length - 1);
            else
                return "";
        }
        #endregion
    }
}
