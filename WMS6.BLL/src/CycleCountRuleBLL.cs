/*
 * Maintains cycle count adjustment rules for one warehouse. Reads delegate to the rule data-access
 * object with the first database ID. Each write opens a connection and transaction, changes the
 * rule rows, records an audit entry under CYCLE_COUNT_RULE and commits, and it rolls back and logs
 * on any exception. The rule ID comes from the caller, and insert checks it before writing. Search
 * filters become a list of column-and-value strings, and date filters are built by replacing a
 * placeholder token with the column name.
 */
using System;
using System.Data;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;
using System.Collections.Generic;
using WMS6.Common;

namespace WMS6.BLL
{
    public class CycleCountRuleBLL : IBaseInfo
    {
        /// <summary>
        /// Shared by all instances; every call hands in the database ID it should work against.
        /// </summary>
        private static readonly ICycleCountRuleDA cycleCountRuleDA = DataAccess.CreateCycleCountRuleDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Only its first entry is used for reads, while writes and audits receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, and every method here indexes dataBaseID[0], so
        /// one of the other constructors is needed before any call.
        /// </summary>
        public CycleCountRuleBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse code to its database IDs, alerting C001 when none are found and
        /// C002 when the code is empty. The user parameters stay null, while Insert, Update and
        /// Delete read pubParasInfo.UserID.
        /// </summary>
        public CycleCountRuleBLL(string currentWH)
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
        /// Alerts come in the user's language, and pubParasInfo is kept only once the warehouse
        /// resolves, so a failed lookup leaves both fields null.
        /// </summary>
        public CycleCountRuleBLL(PubParasInfo tempPubParasInfo)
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

        public DataSet GetAllInfo()
        {
            DataSet ds = cycleCountRuleDA.GetAllCycleCountRule(dataBaseID[0]);
            return ds;
        }


        public DataSet GetInfoByQueryEntity(Object obj)
        {
            List<string> paramList = new List<string>();
            CycleCountRuleQueryEntity cycleCountRuleQuery = obj as CycleCountRuleQueryEntity;
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.CcAdjRuleID))
            {
                paramList.Add(" CC_ADJ_RULE_ID " + cycleCountRuleQuery.CcAdjRuleID);
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.Descr))
            {
                paramList.Add(" DESCR " + cycleCountRuleQuery.Descr);
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.PosAdjLot))
            {
                paramList.Add(" POS_ADJ_LOT " + cycleCountRuleQuery.PosAdjLot);
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.PosAdjProduceDate))
            {
                paramList.Add(cycleCountRuleQuery.PosAdjProduceDate.Replace("@PosAdjProduceDate@", " POS_ADJ_PRODUCE_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.PosAdjExpiryDate))
            {
                paramList.Add(cycleCountRuleQuery.PosAdjExpiryDate.Replace("@PosAdjExpiryDate@", " POS_ADJ_EXPIRY_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.PosAdjReceiptDate))
            {
                paramList.Add(cycleCountRuleQuery.PosAdjReceiptDate.Replace("@PosAdjReceiptDate@", " POS_ADJ_RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.QtyGtrZero))
            {
                paramList.Add(" QTY_GTR_ZERO " + cycleCountRuleQuery.QtyGtrZero);
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.NegAdjLot))
            {
                paramList.Add(" NEG_ADJ_LOT " + cycleCountRuleQuery.NegAdjLot);
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.NegAdjProduceDate))
            {
                paramList.Add(cycleCountRuleQuery.NegAdjProduceDate.Replace("@NegAdjProduceDate@", " NEG_ADJ_PRODUCE_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.NegAdjExpiryDate))
            {
                paramList.Add(cycleCountRuleQuery.NegAdjExpiryDate.Replace("@NegAdjExpiryDate@", " NEG_ADJ_EXPIRY_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.NegAdjReceiptDate))
            {
                paramList.Add(cycleCountRuleQuery.NegAdjReceiptDate.Replace("@NegAdjReceiptDate@", " NEG_ADJ_RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(cycleCountRuleQuery.IsActive))
            {
                paramList.Add(" IS_ACTIVE " + cycleCountRuleQuery.IsActive);
            }
            // The list, which is empty when no filter is set, goes to the data-access call
            // together with the query entity itself.
            return cycleCountRuleDA.GetCycleCountRuleByQueryList(paramList, cycleCountRuleQuery, dataBaseID[0]);
        }


        public Object GetInfoByID(string CcAdjRuleID)
        {
            CycleCountRuleInfo cycleCountRule = cycleCountRuleDA.GetCycleCountRuleByID(CcAdjRuleID, dataBaseID[0]);
            return cycleCountRule;
        }


        /// <summary>
        /// The rule key is supplied by the caller rather than generated. Returns that key when a
        /// row was inserted and an empty string otherwise.
        /// </summary>
        public string Insert(Object obj)
        {
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string cycleCountRuleIDNew = string.Empty;
            try
            {
                CycleCountRuleInfo cycleCountRule = obj as CycleCountRuleInfo;
                // When CheckCycleCountRuleIDUnique returns true, alert F2620_004 is raised with
                // the rule ID as its argument.
                if (cycleCountRuleDA.CheckCycleCountRuleIDUnique(database, tran, cycleCountRule.CcAdjRuleID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2620_004", pubParasInfo.UserLanguage, new List<string> { cycleCountRule.CcAdjRuleID });
                }
                // UpdatedBy copies CreatedBy from the caller, while the audit entry is attributed
                // to pubParasInfo.UserID.
                cycleCountRule.UpdatedBy = cycleCountRule.CreatedBy;
                cycleCountRule.CreatedDate = DateTime.Now;
                cycleCountRule.UpdatedDate = DateTime.Now;
                // Only an insert that reports affected rows gets an audit entry and a returned ID.
                if (cycleCountRuleDA.InsertCycleCountRule(database, tran, cycleCountRule, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<CycleCountRuleInfo>(database, tran, null, cycleCountRule, AuditAction.Insert, pubParasInfo.UserID, "CYCLE_COUNT_RULE", dataBaseID);
                    cycleCountRuleIDNew = cycleCountRule.CcAdjRuleID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return cycleCountRuleIDNew;
        }

        /// <summary>
        /// Reads the existing rule inside the transaction before writing, so the audit records the
        /// old and new values side by side. Returns the rule ID when a row was updated.
        /// </summary>
        public string Update(Object obj)
        {
            string ccAdjRuleID = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                CycleCountRuleInfo cycleCountRule = obj as CycleCountRuleInfo;
                cycleCountRule.CreatedDate = DateTime.Now;
                cycleCountRule.UpdatedDate = DateTime.Now;

                CycleCountRuleInfo oldCycleCountRule = cycleCountRuleDA.GetCycleCountRuleByID(database, tran, cycleCountRule.CcAdjRuleID, dataBaseID[0]);
                if (cycleCountRuleDA.UpdateCycleCountRule(database, tran, cycleCountRule, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<CycleCountRuleInfo>(database, tran, oldCycleCountRule, cycleCountRule, AuditAction.Update, pubParasInfo.UserID, "CYCLE_COUNT_RULE", dataBaseID);
                    ccAdjRuleID = cycleCountRule.CcAdjRuleID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return ccAdjRuleID;
        }

        /// <summary>
        /// Before-images are fetched one by one before the batch delete, so
        /// oldCycleCountRuleList[j] matches ccAdjRuleIDs[j] when each deletion is audited.
        /// </summary>
        public string Delete(List<string> ccAdjRuleIDs)
        {
            string ccAdjRuleID = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<CycleCountRuleInfo> oldCycleCountRuleList = new List<CycleCountRuleInfo>();
                CycleCountRuleInfo oldCycleCountRule = null;
                foreach (string ccAdjRuleIDTemp in ccAdjRuleIDs)
                {
                    oldCycleCountRule = cycleCountRuleDA.GetCycleCountRuleByID(database, tran, ccAdjRuleIDTemp, dataBaseID[0]);
                    oldCycleCountRuleList.Add(oldCycleCountRule);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                // One DeleteCycleCountRule call removes the whole list. Any positive count audits
                // every requested ID, whatever the exact number of rows removed.
                if (cycleCountRuleDA.DeleteCycleCountRule(database, tran, ccAdjRuleIDs, dataBaseID) > 0)
                {
                    for (int j = 0; j < ccAdjRuleIDs.Count; j++)
                    {
                        auditData.InsertAuditData<CycleCountRuleInfo>(database, tran, oldCycleCountRuleList[j], null, AuditAction.Delete, pubParasInfo.UserID, "CYCLE_COUNT_RULE", dataBaseID);
                        ccAdjRuleID += ccAdjRuleIDs[j] + ",";
                    }
                    // Removes the final comma, so R1 and R2 return as "R1,R2".
                    ccAdjRuleID = ccAdjRuleID.Substring(0, ccAdjRuleID.Length - 1);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back here discards the deletes and any audit rows already written on
                // this transaction.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return ccAdjRuleID;
        }
    }
}
