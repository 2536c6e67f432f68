/*
 * Business logic for attachment detail rows. A constructor looks up the database IDs for the
 * current warehouse and keeps the session parameters. The insert and delete methods each open a
 * connection and a transaction, pass the first database ID to the shared data-access objects, then
 * commit or roll back. Before deleting, the delete method loads each target row and writes a
 * delete audit record for it inside the same transaction. On an exception the transaction is
 * rolled back, the error goes to the common handler, and the method returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public partial class AttachDetailBLL : IBaseInfoDetail
    {
        public AttachDetailBLL()
        {
        }

        /// <summary>
        /// An empty warehouse shows alert C002. A failed lookup shows alert C001 and leaves
        /// dataBaseID null.
        /// </summary>
        public AttachDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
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
        /// pubParasInfo is stored only when the warehouse lookup succeeds. DeleteDetail later reads
        /// its UserID, so this is the constructor that sets it.
        /// </summary>
        public AttachDetailBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IBaseInfoDetail 成员

        /// <summary>
        /// Returns the AttachID when the data-access insert reports more than zero rows. Otherwise
        /// it returns an empty string, though the transaction is still committed.
        /// </summary>
        public string InsertDetail(object obj)
        {
            AttachDetailInfo attachDetailInfo = obj as AttachDetailInfo;
            string tmpDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string resStr = string.Empty;
            try
            {
                // The creator is copied into UpdatedBy, and both timestamps come from the local
                // clock.
                attachDetailInfo.UpdatedBy = attachDetailInfo.CreatedBy;
                attachDetailInfo.CreatedDate = DateTime.Now;
                attachDetailInfo.UpdatedDate = DateTime.Now;
                if (attachDetailDA.InsertAttachDetail(db, trans, attachDetailInfo, tmpDataBaseID) > 0)
                {
                    resStr = attachDetailInfo.AttachID;
                }           
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();//事务回滚
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            finally
            {
                conn.Close();
            }
            return resStr;
        }

        /// <summary>
        /// Only mainID[0] is used, so every subId is treated as a line of that one attachment.
        /// </summary>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string delSucc = string.Empty;
            try
            {
                List<AttachDetailInfo> attachDetailList = new List<AttachDetailInfo>();
                AttachDetailInfo attachDetailInfo = null;
                // The rows are read before deletion so that their full values can go into the
                // audit records.
                foreach (string id in subId)
                {
                    attachDetailInfo = attachDetailDA.GetAttachDetailByID(mainID[0], id, dataBaseID[0]);
                    attachDetailList.Add(attachDetailInfo);
                }

                //插入审计数据
                AuditDataBLL baseBLL = new AuditDataBLL();
                
               
                // The audit inserts share db and trans, so a rollback below discards them as well.
                for (int i = 0; i < subId.Count; i++)
                {
                     baseBLL.InsertAuditData<AttachDetailInfo>(db, trans, attachDetailList[i], null, DataEntity.AuditAction.Delete,
                    pubParasInfo.UserID, "ATTACH_DETAIL", dataBaseID[0]);
                }
                // If zero rows are reported deleted, the transaction is rolled back and an empty
                // string is returned.
                if(attachDetailDA.DeleteAttachDetail(mainID[0],subId,dataBaseID[0])>0)
                {
                    // For example, mainID[0] = "A1" and subId = ["1","2"] build "A1/行号1,2,". The
                    // Substring call then removes the trailing comma to give "A1/行号1,2".
                    delSucc = mainID[0] + "/行号";
                    for (int i = 0; i < subId.Count; i++)
                    {
                    delSucc = delSucc+ subId[i] + ",";    
                    }
                    delSucc = delSucc.Substring(0, delSucc.Length - 1);
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception ex)
            {
                trans.Rollback();//事务回滚
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            finally
            {
                conn.Close();
            }
            return delSucc;
        }

        #endregion

        /// <summary>
        /// These static instances are shared by every AttachDetailBLL object.
        /// </summary>
        private static readonly IAttachDA attachDA = DataAccess.CreateAttachDA();
        private static readonly IAttachDetailDA attachDetailDA = DataAccess.CreateAttachDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// This is filled by a constructor, and both methods use only element 0.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;
    }
}
