/*
 * Manages bill-of-materials headers, each keyed by owner and SKU, together with their component
 * detail lines. The constructor resolves the warehouse's database IDs, and reads pass
 * dataBaseID[0] to the static data-access objects. Each write opens one connection and transaction
 * and runs its data-access and audit calls on that same db and tran. It then commits, or on any
 * exception rolls back and hands the exception to CommonErrorHandler. Insert checks the owner, the
 * SKU and duplicate keys before writing the header and then each detail line. Delete first reads
 * the records so the audit rows can hold their old values.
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
    /// Implements IBaseInfoDetail, so its members take loosely typed objects and key lists and cast
    /// them to BOM entities.
    /// </summary>
    public class BomBLL : IBaseInfoDetail
    {
        /// <summary>
        /// The data-access objects are static and readonly, so every BomBLL instance shares one of
        /// each, created once by the DataAccess factory.
        /// </summary>
        private static readonly IBomDA bomDA = DataAccess.CreateBomDA();
        private static readonly IOwnerDA OwnerDA = DataAccess.CreateOwnerDA();
        private static readonly ISkuDA SkuDA = DataAccess.CreateSkuDA();
        private static readonly IBomDetailDA bomDetailDA = DataAccess.CreateBomDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Database IDs of the current warehouse; index 0 is used for reads and single-database
        /// writes. It stays null when the warehouse is empty or unknown, and every method indexes
        /// it, so a constructor must have resolved it first.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Holds the caller's user ID and language for alerts and audit rows. Only the PubParasInfo
        /// constructor sets it, and only after the database ID lookup succeeds.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Resolves only dataBaseID and leaves pubParasInfo null, so the insert, update and delete
        /// methods, which read pubParasInfo, need the other constructor.
        /// </summary>
        public BomBLL(string currentWH)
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
        /// <summary>
        /// The passed object is kept by reference, so later changes the caller makes to it are seen
        /// here.
        /// </summary>
        public BomBLL(PubParasInfo tempPubParasInfo)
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
            return bomDA.GetAllBom(dataBaseID[0]);
        }

        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // Each non-empty filter field is appended as is after its column name, with no
            // operator or quoting added here, and the data-access layer receives both the
            // condition list and the entity.
            BomQueryEntity requestEntity = obj as BomQueryEntity;
            List<string> condition = new List<string>();
            if (!String.IsNullOrEmpty(requestEntity.OwnerID))
            {
                condition.Add(" OWNER_ID " + requestEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(requestEntity.SkuID))
            {
                condition.Add(" SKU_ID " + requestEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(requestEntity.Remark))
            {
                condition.Add(" REMARK " + requestEntity.Remark);
            }
            if (!String.IsNullOrEmpty(requestEntity.IsActive))
            {
                condition.Add(" IS_ACTIVE " + requestEntity.IsActive);
            }
            DataSet ds = bomDA.GetBomByQueryList(condition, requestEntity, dataBaseID[0]);
            return ds;
        }

        public object GetDetailInfoByID(string OwnerID, string SkuID, string pk3)
        {
            // The header is looked up by owner and SKU only; detail lines are attached only when
            // it exists, so a missing BOM returns null rather than an empty header.
            BomInfo info = bomDA.GetBomByID(OwnerID, SkuID, dataBaseID[0]);

            if (info != null)
            {
                info.BomDetailInfo = bomDetailDA.GetBomDetailListByID(OwnerID, SkuID, dataBaseID[0]);
            }
            return info;
        }



        public String InsertDetail(object obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string retKey = string.Empty;
            try
            {
                // A cast that fails leaves this null. A true result from CheckBomIDUnique is
                // treated as an existing owner and SKU pair and raises F2270_001 with both values.
                BomInfo InstInfomationInfo = obj as BomInfo;
                //检查  OWNER_ID  SKU_ID 重复
                if (bomDA.CheckBomIDUnique(db, tran, InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_001, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID });
                }

                //检查  OwnerID
                TradePartnerInfo ownerInfo = OwnerDA.GetTradePartnerByID(InstInfomationInfo.OwnerID, dataBaseID[0]);
                // The owner and the SKU are looked up outside the transaction, through the
                // overloads that take no db or tran.
                if (ownerInfo == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_002, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.OwnerID });
                }
              
                //检查  Sku
                SkuInfo skuInfo = SkuDA.GetSkuByID(InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID, dataBaseID[0]);
                if (skuInfo == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_003, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.SkuID });
                }

                // The header's UpdatedBy is copied from the incoming CreatedBy, while detail lines
                // below take both fields from pubParasInfo.UserID.
                InstInfomationInfo.UpdatedBy = InstInfomationInfo.CreatedBy;
                InstInfomationInfo.CreatedDate = DateTime.Now;
                InstInfomationInfo.UpdatedDate = DateTime.Now;
                bomDA.InsertBom(db, tran, InstInfomationInfo, dataBaseID);

                AuditDataBLL auditData = new AuditDataBLL();
                auditData.InsertAuditData<BomInfo>(db, tran, null, InstInfomationInfo, AuditAction.Insert, pubParasInfo.UserID, Tables.Bom, dataBaseID[0]);
                // The key is "owner,sku", for example OwnerID "O1" and SkuID "S1" give "O1,S1".
                retKey = InstInfomationInfo.OwnerID + "," + InstInfomationInfo.SkuID;
                
                if (InstInfomationInfo.BomDetailInfo != null && InstInfomationInfo.BomDetailInfo.Count > 0)
                {
                    // Each detail line is checked by owner, SKU and component SKU inside the same
                    // transaction. A line found as a duplicate raises F2270_004 and is not
                    // inserted; the others are stamped, inserted and audited one by one.
                    for (int i = 0; i < InstInfomationInfo.BomDetailInfo.Count; i++)
                    {
                        //检查  OWNER_ID  SKU_ID  COMPONENT_SKU_ID 重复
                        if (bomDetailDA.CheckBomDetailIDUnique(db, tran, InstInfomationInfo.BomDetailInfo[i].OwnerID, InstInfomationInfo.BomDetailInfo[i].SkuID, InstInfomationInfo.BomDetailInfo[i].ComponentSkuID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage(MessageConstant.F2270_004, pubParasInfo.UserLanguage, new List<string> { InstInfomationInfo.BomDetailInfo[i].ComponentSkuID });
                        }
                        else
                        {
                            InstInfomationInfo.BomDetailInfo[i].CreatedBy =pubParasInfo.UserID;
                            InstInfomationInfo.BomDetailInfo[i].UpdatedBy = pubParasInfo.UserID;
                            InstInfomationInfo.BomDetailInfo[i].CreatedDate = DateTime.Now;
                            InstInfomationInfo.BomDetailInfo[i].UpdatedDate = DateTime.Now;

                            bomDetailDA.InsertBomDetail(db, tran, InstInfomationInfo.BomDetailInfo[i], dataBaseID);

                            auditData.InsertAuditData<BomDetailInfo>(db, tran, null, InstInfomationInfo.BomDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, Tables.BomDetail, dataBaseID);
                        }
                    }
                }
                // The header, its detail lines and all their audit rows commit together, or the
                // catch rolls all of them back.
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
           
            return retKey;
        }

        /// <summary>
        /// Only the header row is updated and audited; detail lines on the incoming object are not
        /// written here.
        /// </summary>
        public String UpdateDetail(object obj)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string retKey = string.Empty;
            try
            {

                BomInfo InstInfomationInfo = obj as BomInfo;
                InstInfomationInfo.UpdatedDate = DateTime.Now;
                InstInfomationInfo.UpdatedBy = pubParasInfo.UserID;
                // The old row is read on the same transaction before the update so the audit row
                // can record both values.
                BomInfo oldValue = bomDA.GetBomByID(db, tran, InstInfomationInfo.OwnerID, InstInfomationInfo.SkuID, dataBaseID[0]);

                // The audit row and the returned key are produced only when the update reports at
                // least one affected row; otherwise the commit still runs and an empty string is
                // returned.
                if (bomDA.UpdateBom(db, tran, InstInfomationInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<BomInfo>(db, tran, oldValue, InstInfomationInfo, AuditAction.Update, pubParasInfo.UserID, Tables.Bom, dataBaseID);

                    retKey = InstInfomationInfo.OwnerID + "," + InstInfomationInfo.SkuID;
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
            return retKey;
        }

        /// <summary>
        /// OwnerID and SkuID are parallel lists, so entry i of each names one BOM; pk3 is passed
        /// through to the detail delete.
        /// </summary>
        public String DeleteDetail(List<string> OwnerID, List<string> SkuID, List<string> pk3)
        {
            string Msg = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<BomInfo> ListProductInfo = new List<BomInfo>();
                BomInfo infoProduct = null;
                // Each header and its detail lines are read before anything is deleted, because
                // afterwards there would be nothing left to copy into the audit rows.
                for (int i = 0; i < OwnerID.Count; i++)
                {
                    infoProduct = bomDA.GetBomByID(db, tran, OwnerID[i], SkuID[i], dataBaseID[0]);
                    // This sets BomDetailInfo on the object returned for entry i without checking
                    // it for null.
                    infoProduct.BomDetailInfo = bomDetailDA.GetBomDetailListByID(db, tran, OwnerID[i], SkuID[i], dataBaseID[0]);
                    ListProductInfo.Add(infoProduct);
                }

                AuditDataBLL auditData = new AuditDataBLL();
                 // Detail rows are deleted before their header rows, both in one transaction.
                 bomDetailDA.DeleteBomDetail(db, tran, OwnerID, SkuID, pk3, dataBaseID);
                 bomDA.DeleteBom(db, tran, OwnerID, SkuID, dataBaseID);

                // Audit rows are written from the snapshots, one for each header and then one for
                // each of its detail lines.
                for (int i = 0; i < ListProductInfo.Count; i++)
                {
                    auditData.InsertAuditData<BomInfo>(db, tran, ListProductInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, Tables.Bom, dataBaseID[0]);
                    if (ListProductInfo[i].BomDetailInfo != null && ListProductInfo[i].BomDetailInfo.Count>0)
                    {
                        for (int j = 0; j < ListProductInfo[i].BomDetailInfo.Count; j++)
                        {
                            auditData.InsertAuditData<BomDetailInfo>(db, tran, ListProductInfo[i].BomDetailInfo[j], null, AuditAction.Delete, pubParasInfo.UserID, Tables.BomDetail, dataBaseID[0]);
                        }
                    }
                    // Builds "owner,sku;" per BOM. For (O1,S1) and (O2,S2) this gives
                    // "O1,S1;O2,S2;" before the trailing semicolon is cut.
                    Msg += ListProductInfo[i].OwnerID + "," + ListProductInfo[i].SkuID + ";";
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
            // When nothing was collected, including after a rolled-back error, an empty string is
            // returned.
            if (Msg.Length > 0)
            {
                return Msg.Substring(0, Msg.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the BOM detail lines of one owner and SKU.
        /// </summary>
        public List<object> GetDetailInfoListByID(string ownerID, string skuID)
        {
            List<BomDetailInfo> bomDetailInfos = bomDetailDA.GetBomDetailListByID(ownerID, skuID, dataBaseID[0]);
            // Stays null when there are no lines, so callers get null rather than an empty list.
            List<object> detailInfos = null;
            if (bomDetailInfos != null && bomDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                // Copies each BomDetailInfo into a List<object> to satisfy the loosely typed
                // return type.
                for (int i = 0; i < bomDetailInfos.Count; i++)
                {
                    detailInfos.Add(bomDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Activation by key is not offered for BOMs; any call throws.
            throw new NotSupportedException();
        }
    }
}
