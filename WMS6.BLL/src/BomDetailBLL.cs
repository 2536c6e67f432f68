/*
 * Manages single BOM component lines, keyed by owner, parent SKU and component SKU, through the
 * shared detail data-access object. Reads and the insert and update run on their own calls with no
 * shared transaction. Delete uses one connection and transaction for the reads, the delete and the
 * audit rows. Insert checks that the component SKU exists for the owner and that the key is not
 * already used before it stamps, writes and audits the line. Update and delete first read the
 * existing line so the audit records the old value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Transactions;

using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements IBaseInfoDetail; entity arguments arrive as object and are cast to BomDetailInfo
    /// or BomDetailQueryEntity.
    /// </summary>
    public class BomDetailBLL : IBaseInfoDetail
    {
        private static readonly IBomDetailDA bomDetailDA = DataAccess.CreateBomDetailDA();
        private static readonly ISkuDA SkuDA = DataAccess.CreateSkuDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs of the current warehouse, resolved by a constructor; index 0 is passed to
        /// reads and audit rows.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor; the write methods read its UserID and
        /// UserLanguage.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both fields null, so every data method needs an instance built by another
        /// constructor.
        /// </summary>
        public BomDetailBLL()
        {
        }
        public BomDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.C002);
            }
        }
        public BomDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.C002, tempPubParasInfo.UserLanguage);
            }
        }

        public DataSet GetAllDetailInfo()
        {
            return bomDetailDA.GetAllBomDetail(dataBaseID[0]);
        }

        public DataSet GetDetaiInfolByQueryEntity(Object obj)
        {
            BomDetailQueryEntity RequestEntity = obj as BomDetailQueryEntity;
            // Each non-empty filter field is appended as is after its column name, with no
            // operator added here.
            List<string> condition = new List<string>();
            if (!String.IsNullOrEmpty(RequestEntity.OwnerID))
            {
                condition.Add(" OWNER_ID " + RequestEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(RequestEntity.SkuID))
            {
                condition.Add(" SKU_ID " + RequestEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(RequestEntity.ComponentSkuID))
            {
                condition.Add(" COMPONENT_SKU_ID " + RequestEntity.ComponentSkuID);
            }
            if (!String.IsNullOrEmpty(RequestEntity.SeqNo))
            {
                condition.Add(" SEQ_NO " + RequestEntity.SeqNo);
            }
            if (!String.IsNullOrEmpty(RequestEntity.Qty))
            {
                condition.Add(" QTY " + RequestEntity.Qty);
            }
            DataSet ds = bomDetailDA.GetBomDetailByQueryList(condition, RequestEntity, dataBaseID[0]);
            return ds;
        }

        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            List<BomDetailInfo> GetDetailInfos = bomDetailDA.GetBomDetailListByID(mainID, subID, dataBaseID[0]);
            // Null when the owner and SKU have no lines, otherwise a List<object> holding each
            // BomDetailInfo.
            List<object> DetailInfos = null;
            if (GetDetailInfos != null && GetDetailInfos.Count > 0)
            {
                DetailInfos = new List<object>();
                for (int i = 0; i < GetDetailInfos.Count; i++)
                {
                    DetailInfos.Add(GetDetailInfos[i]);
                }
            }
            return DetailInfos;
        }

        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // Returns every line of the owner and SKU as a list, not one line picked by pk3.
            return bomDetailDA.GetBomDetailListByID(mainID, subID, dataBaseID[0]);
        }

        public String InsertDetail(object obj)
        {
            // A failed cast leaves this null, and it is dereferenced by the lookups below before
            // the null test further down.
            BomDetailInfo InstInfomationInfo = obj as BomDetailInfo;
            string retKey = string.Empty;
            try
            {
                //检查  Sku
                SkuInfo skuInfo = SkuDA.GetSkuByID(InstInfomationInfo.OwnerID, InstInfomationInfo.ComponentSkuID, dataBaseID[0]);
                if (skuInfo == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_005, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.ComponentSkuID });
                }


                //检查  OWNER_ID  SKU_ID  COMPONENT_SKU_ID 重复
                if (bomDetailDA.CheckBomDetailIDUnique(InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID, InstInfomationInfo.ComponentSkuID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_006, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.ComponentSkuID, InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID });
                }

                if (InstInfomationInfo != null)
                {

                    InstInfomationInfo.CreatedBy = pubParasInfo.UserID;
                    InstInfomationInfo.UpdatedBy = pubParasInfo.UserID;
                    InstInfomationInfo.CreatedDate = DateTime.Now;
                    InstInfomationInfo.UpdatedDate = DateTime.Now;

                    // Stamping, audit and the returned component SKU depend on the insert
                    // reporting at least one row; otherwise an empty string is returned.
                    if (bomDetailDA.InsertBomDetail(InstInfomationInfo, dataBaseID) > 0)
                    {

                        AuditDataBLL auditData = new AuditDataBLL();
                        // The audit goes through the overload with no db or tran, since this
                        // insert runs outside any transaction.
                        auditData.InsertAuditData<BomDetailInfo>(null, InstInfomationInfo, AuditAction.Insert, pubParasInfo.UserID, Tables.BomDetail, dataBaseID[0]);

                        retKey = InstInfomationInfo.ComponentSkuID;
                    }


                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }

            return retKey;
        }

        public String UpdateDetail(object obj)
        {
            string retKey = string.Empty;
            try
            {

                BomDetailInfo InstInfomationInfo = obj as BomDetailInfo;
                InstInfomationInfo.UpdatedBy = pubParasInfo.UserID;
                InstInfomationInfo.UpdatedDate = DateTime.Now;

                // The old line is read before the update so the audit row can compare old and new
                // values.
                BomDetailInfo oldValue = bomDetailDA.GetBomDetailByID(InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID, InstInfomationInfo.ComponentSkuID, dataBaseID[0]);

                if (bomDetailDA.UpdateBomDetail(InstInfomationInfo, dataBaseID) > 0)
                {

                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<BomDetailInfo>(oldValue, InstInfomationInfo, AuditAction.Update, pubParasInfo.UserID, Tables.BomDetail, dataBaseID[0]);

                    // The key uses spaced commas, for example "O1 , S1 , C1", unlike the "O1,S1"
                    // keys of the BOM header.
                    retKey = InstInfomationInfo.OwnerID + " , " + InstInfomationInfo.SkuID + " , " + InstInfomationInfo.ComponentSkuID;

                }


            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }

            return retKey;
        }

        /// <summary>
        /// mainID, subId and pk3 are parallel lists naming owner, parent SKU and component SKU of
        /// each line.
        /// </summary>
        public String DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string returnMsg = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // Only mainID and subId lengths are compared here; the loop below indexes pk3 with
                // the same i.
                if (mainID.Count != subId.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_007, pubParasInfo.UserLanguage);
                }
                List<BomDetailInfo> ListProductInfo = new List<BomDetailInfo>();
                BomDetailInfo infoProduct = null;
                // Old lines are read inside the transaction before deleting, so the audit rows can
                // hold them.
                for (int i = 0; i < mainID.Count; i++)
                {
                    infoProduct = bomDetailDA.GetBomDetailByID(db, tran, mainID[i], subId[i], pk3[i], dataBaseID[0]);
                    ListProductInfo.Add(infoProduct);
                }

                AuditDataBLL auditData = new AuditDataBLL();

                // Audit rows and the key list are written only when the delete reports a positive
                // row count; otherwise the transaction commits with nothing recorded and an empty
                // string is returned.
                if (bomDetailDA.DeleteBomDetail(db, tran, mainID, subId, pk3, dataBaseID) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        auditData.InsertAuditData<BomDetailInfo>(db, tran, ListProductInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, Tables.BomDetail, dataBaseID[0]);
                        
                        // Two lines give "O1 , S1 , C1;O2 , S2 , C2;" before the last semicolon is
                        // cut below.
                        returnMsg += mainID[i] + " , " + subId[i] + " , " + pk3[i] + ";";
                    }

                }

                tran.Commit();
            }
            catch (Exception ex)
            {

                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            if (returnMsg.Length > 0)
            {
                return returnMsg.Substring(0, returnMsg.Length - 1);
            }
            else
            {
                return "";
            }
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Activation by key is not offered for BOM lines; any call throws.
            throw new NotSupportedException();
        }
    }
}
