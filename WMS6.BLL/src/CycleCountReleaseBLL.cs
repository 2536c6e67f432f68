/*
 * Reads and writes cycle-count releases and their count tags, passing dataBaseID[0] and
 * pubParasInfo to the data-access objects. Reading one release attaches its tags and, when the
 * CCSetCountQtySameAsSysQty setting is "Y", fills the count quantity of new tags from the system
 * quantity. Insert, update and delete each open one connection and transaction, audit the change,
 * and commit or roll back and hand the exception to CommonErrorHandler. Insert can number the
 * release from a sequence inside its transaction. Delete removes the release's tags before the
 * release rows and returns the deleted IDs joined by commas.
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
    public class CycleCountReleaseBLL
    {
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Static and readonly, so all instances share one release data-access object and one tag
        /// data-access object.
        /// </summary>
        private static readonly ICycleCountReleaseDA CycleCountReleaseDA = DataAccess.CreateCycleCountReleaseDA();
        private static readonly ICycleCountTagDA CycleCountTagDA = DataAccess.CreateCycleCountTagDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();

        /// <summary>
        /// Database IDs resolved from the warehouse code by a constructor; index 0 is the one used
        /// by every method below.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor and passed into most data-access reads, so
        /// other instances reach those calls with null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public CycleCountReleaseBLL()
        {
        }
        public CycleCountReleaseBLL(string currentWH)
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
        public CycleCountReleaseBLL(PubParasInfo tempPubParasInfo)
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




        public DataSet GetAllCycleCountRelease()
        {
            return CycleCountReleaseDA.GetAllCycleCountRelease(dataBaseID[0], pubParasInfo);
        }

        public DataSet GetCycleCountReleaseByQueryEntity(CycleCountReleaseQueryEntity RequestEntity)
        {
            // Filter values are appended after aliased column names, CCR for the release and CCT
            // for its tags, with no operator added here.
            List<string> condition = new List<string>();
            if (!String.IsNullOrEmpty(RequestEntity.ReleaseID))
            {
                condition.Add(" CCR.RELEASE_ID " + RequestEntity.ReleaseID);
            }

            if (!String.IsNullOrEmpty(RequestEntity.OwnerID))
            {
                condition.Add(" CCT.OWNER_ID " + RequestEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(RequestEntity.SkuID))
            {
                condition.Add(" CCT.SKU_ID" + RequestEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(RequestEntity.Loc))
            {
                condition.Add(" CCT.Loc" + RequestEntity.Loc);
            }
            if (!String.IsNullOrEmpty(RequestEntity.CreatedBy))
            {
                condition.Add(" CCR.CREATED_BY " + RequestEntity.CreatedBy);
            }
            if (!String.IsNullOrEmpty(RequestEntity.ReleaseDate))
            {
                // The release date filter arrives as a full condition with the placeholder
                // @ReleaseDate@, which is replaced by the CCR.RELEASE_DATE column.
                condition.Add(RequestEntity.ReleaseDate.Replace("@ReleaseDate@", " CCR.RELEASE_DATE "));
            }

            DataSet ds = CycleCountReleaseDA.GetCycleCountReleaseByQueryList(condition, RequestEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        public CycleCountReleaseInfo GetCycleCountReleaseInfoByID(string id)
        {
            string dbid = dataBaseID[0];
            CycleCountReleaseInfo releaseInfo = CycleCountReleaseDA.GetCycleCountReleaseByID(id, dbid, pubParasInfo);

            if (releaseInfo != null)
            {
                // Tags are loaded only when the release exists; a missing release returns null.
                List<CycleCountTagInfo> tagInfos = CycleCountTagDA.GetCycleCountTagByReleaseID(id, dbid, pubParasInfo);
                releaseInfo.CycleCountTagInfos = tagInfos;
                
                if (releaseInfo.CycleCountTagInfos != null)
                {
                    // The setting's Value is read without a null check and compared with "Y"
                    // exactly, so "y" or "N" leaves quantities as loaded.
                    SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID("CCSetCountQtySameAsSysQty", dbid, pubParasInfo);
                    if(sysSettingInfo.Value == "Y")
                    {
                        foreach (CycleCountTagInfo InstCycleCountTagInfo in releaseInfo.CycleCountTagInfos)
                        {
                            // Only tags in New status are changed, for example SysQty 12 becomes
                            // CountQty 12. The change applies to the returned objects only;
                            // nothing here writes it back.
                            if(InstCycleCountTagInfo.Status == CycleCountTagStatus.New)
                            {
                                InstCycleCountTagInfo.CountQty = InstCycleCountTagInfo.SysQty;
                            }
                        }
                    }
                }
            }

            return releaseInfo;
        }

        public String InsertCycleCountRelease(CycleCountReleaseInfo obj)
        {
            string dbid = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnKey = string.Empty;
            try
            {
                // An empty ReleaseID is replaced by the next number for "CYCLE_COUNT_RELEASE",
                // drawn inside this transaction so a rollback also covers the numbering call.
                if (string.IsNullOrEmpty(obj.ReleaseID))
                {
                    obj.ReleaseID = commonMethod.GenNextNumStr(db, tran, "CYCLE_COUNT_RELEASE", dbid);
                }
                // UpdatedBy is copied from the incoming CreatedBy, and both dates take the same
                // current time.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = DateTime.Now;
                obj.UpdatedDate = DateTime.Now;

                // The returned key and the audit row depend on the insert reporting at least one
                // row.
                if (CycleCountReleaseDA.InsertCycleCountRelease(db, tran, obj, dbid) > 0)
                {
                    returnKey = obj.ReleaseID;
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<CycleCountReleaseInfo>(db, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, Tables.CycleCountRelease, dataBaseID[0]);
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
            return returnKey;
        }



        public String UpdateCycleCountRelease(CycleCountReleaseInfo obj)
        {
            string dbid = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnKey = string.Empty;
            try
            {


                // The old release is read on this transaction before the update so it can be
                // audited against the new value.
                CycleCountReleaseInfo oldValue = CycleCountReleaseDA.GetCycleCountReleaseByID(db, tran, obj.ReleaseID, dataBaseID[0], pubParasInfo);

                if (CycleCountReleaseDA.UpdateCycleCountRelease(db, tran, obj, dbid) > 0)
                {
                    returnKey = obj.ReleaseID;
                    AuditDataBLL auditData = new AuditDataBLL();
                    // This audit call uses the overload with no db or tran, unlike the insert and
                    // delete paths.
                    auditData.InsertAuditData<CycleCountReleaseInfo>(oldValue, obj, AuditAction.Update, pubParasInfo.UserID, Tables.CycleCountRelease, dataBaseID[0]);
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
            return returnKey;
        }



        public String DeleteCycleCountRelease(List<string> IDS)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string Msg = string.Empty;
            string dbid = dataBaseID[0];
            try
            {
                List<CycleCountReleaseInfo> oldValueList = new List<CycleCountReleaseInfo>();
                CycleCountReleaseInfo oldValue = null;
                // One old value is read per ID, in list order, so oldValueList[i] matches IDS[i]
                // in the audit loop.
                foreach (string key in IDS)
                {
                    oldValue = CycleCountReleaseDA.GetCycleCountReleaseByID(db, tran, key, dbid, pubParasInfo);
                    oldValueList.Add(oldValue);
                }

                AuditDataBLL auditData = new AuditDataBLL();

                // Tags are deleted by release ID before the releases themselves, in the same
                // transaction.
                CycleCountTagDA.DeleteCycleCountTagByReleaseID(db, tran, IDS, dbid);

                // Audit rows and the ID list are produced only when the release delete reports a
                // positive count.
                if (CycleCountReleaseDA.DeleteCycleCountRelease(db, tran, IDS, dbid) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditData.InsertAuditData<CycleCountReleaseInfo>(db, tran, oldValueList[i], null, AuditAction.Delete, pubParasInfo.UserID, Tables.CycleCountRelease, dbid);
                        
                        // IDS "R1" and "R2" build "R1,R2," and the trailing comma is cut just
                        // below, giving "R1,R2".
                        Msg = Msg + IDS[i] + ",";
                    }
                    if (!string.IsNullOrEmpty(Msg))
                    {
                        Msg = Msg.Substring(0, Msg.Length - 1);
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
            // Empty when nothing was deleted or when an exception was caught and rolled back.
            return Msg;
        }
    }
}
