/*
 * Business-layer access to dispatch detail rows. A constructor turns the current warehouse into a
 * list of database IDs, and the members forward to a static data-access object shared by all
 * instances, using the first ID for reads and audits and the whole list for writes. Insert, update
 * and delete each open their own connection and transaction and pass the same db and tran to the
 * lookup, the write and the audit call. Each then commits, or rolls back and logs on any
 * exception. Write results are strings built from the dispatch ID and, for update and delete, the
 * line IDs, and they are empty when nothing was written.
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
    /// Uses the same member names as the detail interface without declaring it, and returns typed
    /// entities rather than Object.
    /// </summary>
    public class DispatchDetailBLL
    {
        public DispatchDetailBLL() { }

        /// <summary>
        /// Unlike the string overload in AllocateRuleDetailBLL, this one sets pubParasInfo to a new
        /// PubParasInfo when the warehouse resolves. Members that read UserID or UserLanguage then
        /// get whatever a fresh instance holds.
        /// </summary>
        public DispatchDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID( currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }
        /// <summary>
        /// Keeps the caller's parameters only when the warehouse resolves. Otherwise alert C001 is
        /// shown, or C002 for an empty warehouse, in the caller's language.
        /// </summary>
        public DispatchDetailBLL(PubParasInfo tempPubParasInfo)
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
        /// <summary>
        /// Data-access object created by the factory and shared by every instance.
        /// </summary>
        private static readonly IDispatchDetailDA dispatchDetailDA = DataAccess.CreateDispatchDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs of the current warehouse. Element 0 is used for queries and audit rows.
        /// </summary>
        private List<string> dataBaseID;

        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Unlike the allocate rule version, this call passes no user parameters to the data layer.
        /// </summary>
        public DataSet GetAllDetailInfo()
        {
            return dispatchDetailDA.GetAllDispatchDetail(dataBaseID[0]);
        }

        /// <summary>
        /// Adds one fragment per non-empty field, in the order dispatch ID, line ID, delivery order
        /// ID and active flag. Each fragment is the column name followed by the raw field value.
        /// With only DispatchID and IsActive set, the list holds two fragments; with every field
        /// empty it is empty. The entity is passed along as well.
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(Object obj)
        {
            DispatchDetailQueryEntity queryEntity = obj as DispatchDetailQueryEntity;
            List<string> strWhere = new List<string>();

            if (!string.IsNullOrEmpty(queryEntity.DispatchID))
            {
                strWhere.Add(" DISPATCH_ID " + queryEntity.DispatchID);
            }
            if (!string.IsNullOrEmpty(queryEntity.LineID))
            {
                strWhere.Add(" LINE_ID " + queryEntity.LineID);
            }
            if (!string.IsNullOrEmpty(queryEntity.DeliveryOrderID))
            {
                strWhere.Add(" DELIVERY_ORDER_ID " + queryEntity.DeliveryOrderID);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                strWhere.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            DataSet result = dispatchDetailDA.GetDispatchDetailByQueryList(strWhere, queryEntity,dataBaseID[0]);
            return result;
        }        

        /// <summary>
        /// Lists all lines of one dispatch. The list is returned exactly as the data layer gives
        /// it, with no null-to-empty handling.
        /// </summary>
        public List<DispatchDetailInfo> GetDetailInfoListByID(string mainID, string subID)
        {
            List<DispatchDetailInfo> queryList = dispatchDetailDA.GetDispatchDetailListByID(mainID, dataBaseID[0]);
            return queryList;
        }

        /// <summary>
        /// subID is passed to the data layer as the line ID.
        /// </summary>
        public DispatchDetailInfo GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            return dispatchDetailDA.GetDispatchDetailByID(mainID, subID, dataBaseID[0]);
        }


        /// <summary>
        /// Returns the dispatch ID, not the line ID, on success and an empty string otherwise. The
        /// uniqueness check, the insert and the audit share one transaction, so a failure in any of
        /// them rolls back both the row and its audit.
        /// </summary>
        public string InsertDetail(Object obj)
        {
            DispatchDetailInfo dispatchDetailInfo = obj as DispatchDetailInfo;
            string tempResult = string.Empty;

            DataBase db = new DataBase();

            DbConnection conn = db.connection;
            conn.Open();

            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // When the data layer reports this dispatch and line pair, alert F8100_005 is
                // raised with both values as its message arguments.
                if (dispatchDetailDA.CheckDispatchDetailIDUnique(db, tran, dispatchDetailInfo.DispatchID,dispatchDetailInfo.LineID.ToString(), dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F8100_005", pubParasInfo.UserLanguage, new List<string>() { dispatchDetailInfo.DispatchID,dispatchDetailInfo.LineID.ToString()});
                }
                if (dispatchDetailInfo != null)
                {
                    // UpdatedBy copies CreatedBy, and both timestamps come from the local clock.
                    dispatchDetailInfo.UpdatedBy = dispatchDetailInfo.CreatedBy;
                    dispatchDetailInfo.CreatedDate = DateTime.Now;
                    dispatchDetailInfo.UpdatedDate = DateTime.Now;
                    if (dispatchDetailDA.InsertDispatchDetail(db, tran, dispatchDetailInfo, dataBaseID) > 0)
                    {
                        AuditDataBLL audit = new AuditDataBLL();
                        audit.InsertAuditData<DispatchDetailInfo>(db, tran, null, dispatchDetailInfo, AuditAction.Insert, pubParasInfo.UserID,"DISPATCH_DETAIL",dataBaseID[0]);
                        tempResult = dispatchDetailInfo.DispatchID;

                    }
                }
                // Commits even when the insert affected no rows; in that case nothing was written
                // and the result stays empty.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return tempResult;
        }

        /// <summary>
        /// Records CreatedBy as the updater rather than a user from pubParasInfo, and leaves
        /// UpdatedDate as the caller supplied it. The old row is read in the same transaction
        /// before the update so the audit holds before and after values. The result reads like
        /// "DispatchID: D1,LineID:2".
        /// </summary>
        public string UpdateDetail(Object obj)
        {
            DispatchDetailInfo dispatchDetailInfo = obj as DispatchDetailInfo;
            string tempResult = string.Empty;

            DataBase db = new DataBase();

            DbConnection conn = db.connection;
            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            try
            {
                dispatchDetailInfo.UpdatedBy = dispatchDetailInfo.CreatedBy;
                AuditDataBLL audit = new AuditDataBLL();
                DispatchDetailInfo tempOldDispatchDetailInfo = dispatchDetailDA.GetDispatchDetailByID(db, tran, dispatchDetailInfo.DispatchID, dispatchDetailInfo.LineID.ToString(), dataBaseID[0]);
                if (dispatchDetailDA.UpdateDispatchDetail(db, tran, dispatchDetailInfo, dataBaseID) > 0)
                {
                    audit.InsertAuditData<DispatchDetailInfo>(db, tran, tempOldDispatchDetailInfo, dispatchDetailInfo, AuditAction.Update, pubParasInfo.UserID,"DISPATCH_DETAIL",dataBaseID[0]);
                    tempResult = "DispatchID: " + dispatchDetailInfo.DispatchID + ",LineID:" + dispatchDetailInfo.LineID.ToString();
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
                conn.Close();
            }
            return tempResult;
        }

        /// <summary>
        /// Deletes each pair dispatchDetailInfoIDs[i], lineIDs[i] in one transaction. Each old row
        /// is read first so that one Delete audit row per pair can be written after the delete
        /// succeeds.
        /// </summary>
        public string DeleteDetail(List<string> dispatchDetailInfoIDs, List<string> lineIDs, List<string> pk3)
        {
            string tempResult = string.Empty;
            DataBase db = new DataBase();

            DbConnection conn = db.connection;
            conn.Open();

            DbTransaction tran = conn.BeginTransaction();

            try
            {
                // Alert F8200_003 flags lists of different lengths, because both loops index the
                // line list with positions from the ID list.
                if (dispatchDetailInfoIDs.Count != lineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F8200_003",pubParasInfo.UserLanguage);
                }
                List<DispatchDetailInfo> oldInfo = new List<DispatchDetailInfo>();
                DispatchDetailInfo dispatchDetailInfo =null;
                for (int i = 0; i < dispatchDetailInfoIDs.Count; i++)
                {
                    // Each pair is read with its own dispatch ID, unlike the allocate rule delete,
                    // which reads every line under the first ID.
                    dispatchDetailInfo = dispatchDetailDA.GetDispatchDetailByID(db, tran, dispatchDetailInfoIDs[i], lineIDs[i], dataBaseID[0]);
                    oldInfo.Add(dispatchDetailInfo);
                }
                AuditDataBLL audit = new AuditDataBLL();
                
                if (dispatchDetailDA.DeleteDispatchDetail(db, tran, dispatchDetailInfoIDs, lineIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < dispatchDetailInfoIDs.Count; i++)
                    {
                        audit.InsertAuditData<DispatchDetailInfo>(db, tran, oldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID,"DISPATCH_DETAIL",dataBaseID[0]);
                        tempResult += dispatchDetailInfoIDs[i] + " , " + lineIDs[i] + ";";
                    }
                }
                // Commits whether or not any row was deleted; audit rows exist only when the
                // delete reported affected rows.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Closes the connection after either commit or rollback.
                conn.Close();
            }
            // Trims the trailing separator. An empty result means no rows were reported deleted or
            // an exception was logged.
            if (tempResult.Length > 0)
            {
                return tempResult.Substring(0, tempResult.Length - 1);
            }
            else
            {
                return "";
            }
        }
    }
}
