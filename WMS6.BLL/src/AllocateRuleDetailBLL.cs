/*
 * Business-layer access to allocate rule detail rows. Each instance turns the current warehouse
 * into a list of database IDs once, in its constructor, and then forwards reads and writes to a
 * static data-access object that every instance shares. Reads and audit records use the first
 * database ID, while insert, update and delete hand the data layer the whole list. Each write that
 * reports affected rows is followed by an audit record with the before and after row, filed under
 * the table name ALLOCATE_RULE_DETAIL. In this class only deletion runs inside one explicit
 * transaction, and that transaction also covers its audit rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.BLL;

using WMS6.DALFactory;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements IBaseInfoDetail. Callers need a constructor that takes a warehouse, because the
    /// parameterless one leaves dataBaseID null and every data member indexes dataBaseID[0].
    /// </summary>
    public class AllocateRuleDetailBLL:IBaseInfoDetail
    {
        public AllocateRuleDetailBLL() { }

        /// <summary>
        /// Resolves the warehouse code to database IDs. An empty code raises alert C002 and a code
        /// with no database IDs raises alert C001. This overload never assigns pubParasInfo, so it
        /// stays null for later calls.
        /// </summary>
        public AllocateRuleDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID( currentWH);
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
        /// Does the same lookup as the string overload but shows alerts in the caller's language.
        /// pubParasInfo is kept only when the warehouse resolves, and it then supplies the user ID
        /// and language for writes and alerts.
        /// </summary>
        public AllocateRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID( tempPubParasInfo.CurrentWH);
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

        #region IBaseInfoDetail Members
        /// <summary>
        /// Static and shared by all instances, so it is created once by the factory when the type
        /// is first used.
        /// </summary>
        private static readonly IAllocateRuleDetailDA alloccateRuleDetailDA = DataAccess.CreateAllocateRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs for the current warehouse. Element 0 is used for reads, lookups and audit
        /// rows, and the whole list is passed to inserts, updates and deletes.
        /// </summary>
        private List<string> dataBaseID;

        PubParasInfo pubParasInfo = null;

        public DataSet GetAllDetailInfo()
        {
            return alloccateRuleDetailDA.GetAllAllocateRuleDetail(dataBaseID[0],pubParasInfo);
        }

        /// <summary>
        /// Turns the query entity into condition fragments. A fragment is added only when
        /// AllocateRuleID is non-empty, and it is the column name followed directly by the entity
        /// value, with no operator added here. An empty or null ID therefore sends an empty list.
        /// The entity itself is also passed to the data layer.
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(Object obj)
        {
            AllocateRuleDetailQueryEntity allocateRuleQueryEntity = obj as AllocateRuleDetailQueryEntity;
            List<string> strWhere = new List<string>();

            if (!string.IsNullOrEmpty(allocateRuleQueryEntity.AllocateRuleID))
            {
                strWhere.Add(" ALLOCATE_RULE_ID " + allocateRuleQueryEntity.AllocateRuleID);
            }

            DataSet result = alloccateRuleDetailDA.GetAllocateRuleDetailByQueryList(strWhere, allocateRuleQueryEntity,dataBaseID[0],pubParasInfo);
            return result;
        }
        
        

        /// <summary>
        /// Copies the typed rows into a List&lt;Object&gt; to fit the interface. It returns null,
        /// not an empty list, when the data layer finds no rows or returns null.
        /// </summary>
        public List<Object> GetDetailInfoListByID(string allocateRuleID, string subID)
        {
            List<AllocateRuleDetailInfo> allocateRuleList = alloccateRuleDetailDA.GetAllocateRuleDetailListByID( allocateRuleID, dataBaseID[0],pubParasInfo);
            List<Object> results = null;
            if (allocateRuleList != null && allocateRuleList.Count > 0)
            {
                results = new List<Object>();
                for (int i = 0; i < allocateRuleList.Count; i++)
                {
                    results.Add(allocateRuleList[i]);
                }
            }
            return results;
        }

        /// <summary>
        /// Looks up one row by rule ID and line ID in the first database.
        /// </summary>
        public Object GetDetailInfoByID(string allocateRuleID, string lineID ,string pk3)
        {
            return alloccateRuleDetailDA.GetAllocateRuleDetailByID( allocateRuleID, lineID, dataBaseID[0],pubParasInfo);
        }


        /// <summary>
        /// Returns the new line ID as text on success. It returns an empty string when obj is not
        /// an AllocateRuleDetailInfo, when the insert affects no rows, or when an exception is
        /// thrown and logged.
        /// </summary>
        public string InsertDetail(Object obj)
        {
            AllocateRuleDetailInfo allocateRuleInfo = obj as AllocateRuleDetailInfo;
            string tempResult = string.Empty;
            try
            {
                if (allocateRuleInfo != null)
                {
                    
                    // When the data layer reports this rule and line pair, alert F2440_003 is
                    // raised with both values as its message arguments.
                    if (alloccateRuleDetailDA.CheckAllocateRuleDetailIDUnique(allocateRuleInfo.AllocateRuleID, allocateRuleInfo.LineID.ToString(), dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2440_003", pubParasInfo.UserLanguage, new List<string>() { allocateRuleInfo.AllocateRuleID,allocateRuleInfo.LineID.ToString() });
                    }
                    // A new row is stamped as updated by its creator, and its created and updated
                    // times are taken from the local clock.
                    allocateRuleInfo.UpdatedBy = allocateRuleInfo.CreatedBy;
                    allocateRuleInfo.CreatedDate = DateTime.Now;
                    allocateRuleInfo.UpdatedDate = DateTime.Now;

                    // The audit row, which has no old value, is written only when the insert
                    // reports at least one affected row.
                    if (alloccateRuleDetailDA.InsertAllocateRuleDetail(allocateRuleInfo, dataBaseID) > 0)
                    {
                        AuditDataBLL audit = new AuditDataBLL();
                        audit.InsertAuditData<AllocateRuleDetailInfo>(null, allocateRuleInfo, AuditAction.Insert, pubParasInfo.UserID,"ALLOCATE_RULE_DETAIL",dataBaseID[0]);
                        tempResult = allocateRuleInfo.LineID.ToString();

                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return tempResult;
        }

        /// <summary>
        /// Stamps the current user and time, reads the stored row, updates it and audits old
        /// against new values. It returns "RuleID , LineID", for example "R1 , 3". Unlike
        /// DeleteDetail, these calls get no db or transaction argument. Any exception is logged and
        /// the method returns an empty string.
        /// </summary>
        public string UpdateDetail(Object obj)
        {
            string tempResult = string.Empty;
            try
            {
                AllocateRuleDetailInfo allocateRuleInfo = obj as AllocateRuleDetailInfo;
                allocateRuleInfo.UpdatedBy = pubParasInfo.UserID; 
                allocateRuleInfo.UpdatedDate = DateTime.Now;
                // This read must come before the update; read afterwards, it would return the new
                // values and the audit would show no change.
                AllocateRuleDetailInfo tempOldAllocateRuleInfo = alloccateRuleDetailDA.GetAllocateRuleDetailByID(allocateRuleInfo.AllocateRuleID, allocateRuleInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);
                if (alloccateRuleDetailDA.UpdateAllocateRuleDetail(allocateRuleInfo, dataBaseID) > 0)
                {
                    AuditDataBLL audit = new AuditDataBLL();
                    audit.InsertAuditData<AllocateRuleDetailInfo>(tempOldAllocateRuleInfo, allocateRuleInfo, AuditAction.Update, pubParasInfo.UserID, "ALLOCATE_RULE_DETAIL", dataBaseID[0]);

                    tempResult = allocateRuleInfo.AllocateRuleID + " , " + allocateRuleInfo.LineID;

                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return tempResult;
        }

        /// <summary>
        /// Deletes several lines in one transaction. Old rows are read, the rows are deleted and
        /// one audit row per entry is written on the same db and tran, and all of it commits
        /// together or rolls back if anything throws. The connection is opened before the try
        /// block, so a failure while opening it or starting the transaction is not caught here.
        /// </summary>
        public string DeleteDetail(List<string> allocateRuleID, List<string> lineID, List<string> pk3)
        {
            string tempResult = string.Empty;

            DataBase db = new DataBase();

            DbConnection conn = db.connection;
            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            try
            {
                // The two lists are paired by index, and a count mismatch raises alert F2440_004.
                if (allocateRuleID.Count != lineID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2440_004", pubParasInfo.UserLanguage);
                }
                List<AllocateRuleDetailInfo> oldInfo = new List<AllocateRuleDetailInfo>();
                AllocateRuleDetailInfo allocateRuleDetailInfo = null;
                // Every line is looked up under the first rule ID, so the snapshot taken for
                // auditing matches rows of a single rule.
                foreach (string value in lineID)
                {
                    allocateRuleDetailInfo = alloccateRuleDetailDA.GetAllocateRuleDetailByID(db, tran, allocateRuleID[0], value, dataBaseID[0],pubParasInfo);
                    oldInfo.Add(allocateRuleDetailInfo);
                }
                AuditDataBLL audit = new AuditDataBLL();
                // Audit rows are written only when the delete reports affected rows; the
                // transaction commits either way.
                if (alloccateRuleDetailDA.DeleteAllocateRuleDetail(db, tran, allocateRuleID, lineID,dataBaseID) > 0)
                {
                    for (int i = 0; i < allocateRuleID.Count; i++)
                    {
                        audit.InsertAuditData<AllocateRuleDetailInfo>(db, tran, oldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID,"ALLOCATE_RULE_DETAIL",dataBaseID[0]);
                        tempResult += allocateRuleID[i] + "," + lineID[i] + ";";
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Runs on success and failure alike, so the connection is released after either
                // commit or rollback.
                conn.Close();
            }
            if (tempResult.Length > 0)
            {
                return tempResult.Substring(0, tempResult.Length - 1);
            }
            else
            {
                return "";
            }

        }
        #endregion

        /// <summary>
        /// This type does not support toggling the active flag, and any call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
