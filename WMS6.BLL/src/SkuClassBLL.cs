/*
 * Business layer for SKU classes, keyed by class ID plus owner ID, implementing the
 * IBaseInfoDetail contract. A constructor resolves the warehouse to its database list and throws
 * if that fails. Reads then pass dataBaseID[0] to the SKU class data access object. Insert, update
 * and delete each open a connection and run their checks, data changes and audit records in one
 * transaction. They return the affected ID or IDs, or an empty string when nothing changed or an
 * exception was caught and rolled back. The two list-only members throw NotSupportedException.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.DBUtility;
using System.Data.SqlClient;


using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    public class SkuClassBLL : IBaseInfoDetail
    {
        #region DAL

        private static readonly ISkuClassDA skuClassDA = DataAccess.CreateSkuClassDA();
        private static readonly IOwnerDA OwnerDA = DataAccess.CreateOwnerDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        #endregion


        /// <summary>
        /// Database list for the current warehouse. Both constructors throw rather than leave it
        /// null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller context, set only by the PubParasInfo constructor. Insert, update and delete read
        /// UserID and UserLanguage from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region SkuClass constructor
        /// <summary>
        /// Leaves pubParasInfo null, so objects built this way suit the read methods. A write would
        /// fail with a null reference at its audit step inside the try block and be rolled back.
        /// </summary>
        public SkuClassBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    // Both failure cases throw rather than alert, so a constructed object always
                    // has a database list.
                    throw new Exception("没有与当前仓库ID相对应的记录");
                }
            }
            else
            {
                throw new Exception("用户当前仓库ID为空");
            }
        }

        public SkuClassBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    throw new Exception("没有与当前仓库ID相对应的记录");
                }

                pubParasInfo = new PubParasInfo();
                // The as-cast to the same type keeps the caller's own instance, so later changes
                // the caller makes to it are seen here.
                pubParasInfo = tempPubParasInfo as PubParasInfo;

            }
            else
            {
                throw new Exception("用户当前仓库ID为空");
            }
        }

        #endregion
        /// <summary>
        /// 获得所有SkuClass
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            return skuClassDA.GetAllSkuClass(dataBaseID[0]);
        }

        /// <summary>
        /// Return DataSet
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(Object obj)
        {
            // obj must be a SkuClassQueryEntity. Any other type makes the as-cast yield null, and
            // the first property access throws.
            SkuClassQueryEntity skuClassQueryEntity = obj as SkuClassQueryEntity;
            List<string> query = new List<string>();

            if (!string.IsNullOrEmpty(skuClassQueryEntity.OwnerID))
            {
                // Each filled field adds a fragment made of the column name followed by the raw
                // value text, e.g. OwnerID "X" gives " OWNER_ID X". Empty fields add no fragment.
                query.Add(" OWNER_ID " + skuClassQueryEntity.OwnerID);

            }

            if (!string.IsNullOrEmpty(skuClassQueryEntity.SkuClassID))
            {
                query.Add(" SKU_CLASS_ID " + skuClassQueryEntity.SkuClassID);

            }

            if (!string.IsNullOrEmpty(skuClassQueryEntity.Descr))
            {
                query.Add(" DESCR " + skuClassQueryEntity.Descr);

            }

            if (!string.IsNullOrEmpty(skuClassQueryEntity.Descr2))
            {
                query.Add(" DESCR2 " + skuClassQueryEntity.Descr2);

            }


            if (!string.IsNullOrEmpty(skuClassQueryEntity.IsActive))
            {
                query.Add("  IS_ACTIVE " + skuClassQueryEntity.IsActive);
            }

            DataSet dataSet = skuClassDA.GetSkuClassByQueryList(query, skuClassQueryEntity, dataBaseID[0]);

            return dataSet;


        }


        #region Info

        /// <summary>
        /// 通过ID获取详细的某一Info信息
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            throw new NotSupportedException();
        }

        public object GetDetailInfoByID(string skuclassID, string OwnerID, string pk3)
        {
            // Looks up by class ID and owner ID together in the first database.
            return skuClassDA.GetSkuClassByID(skuclassID, OwnerID, dataBaseID[0]);
        }

        /// <summary>
        /// Returns the new SkuClassID, or an empty string when the insert affected no rows or
        /// failed.
        /// </summary>
        public string InsertDetail(Object obj)
        {
            string ID = string.Empty;
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                SkuClassInfo skuClassInfo = obj as SkuClassInfo;
                
                // The creator is also recorded as the last updater, and both timestamps are set
                // from the local clock.
                skuClassInfo.UpdatedBy = skuClassInfo.CreatedBy;
                skuClassInfo.CreatedDate = System.DateTime.Now;
                skuClassInfo.UpdatedDate = System.DateTime.Now;
                            
                //'判断ID是否存在
                if (skuClassDA.CheckSkuClassIDUnique(doh, tran, skuClassInfo.SkuClassID, skuClassInfo.OwnerID, dataBaseID[0]))
                {
                    // A true result means the class ID already exists for that owner. The alert
                    // carries both IDs.
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_014", pubParasInfo.UserLanguage, new List<string>() { skuClassInfo.SkuClassID, skuClassInfo.OwnerID});
                }

                // The owner must exist as a trading partner. The lookup runs inside the same
                // transaction as the insert.
                TradePartnerInfo TPInfo = OwnerDA.GetTradePartnerByID(doh, tran, skuClassInfo.OwnerID, dataBaseID[0]);

                //'判断OwnerID是否存在
                if (TPInfo == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2270_002", pubParasInfo.UserLanguage, new List<string>() { skuClassInfo.OwnerID });
                }

                if (skuClassDA.InsertSkuClass(doh, tran, skuClassInfo, dataBaseID) > 0)
                {
                   
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    // The audit entry gets null as the old value and the new record, in the same
                    // transaction as the insert.
                    auditBLL.InsertAuditData<SkuClassInfo>(doh, tran, null, skuClassInfo, AuditAction.Insert, pubParasInfo.UserID, "SKU_CLASS", dataBaseID);

                    ID = skuClassInfo.SkuClassID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {

                tran.Rollback();

                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);

            }
            finally
            {
                conn.Close();
            }
            return ID;
        }

        /// <summary>
        /// Returns the SkuClassID when the update changed a row, otherwise an empty string.
        /// </summary>
        public string UpdateDetail(Object obj)
        {
            string ID = string.Empty;

            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                SkuClassInfo skuClassInfo = obj as SkuClassInfo;

                // The stored row is read before updating so the audit entry can record the old and
                // new values.
                SkuClassInfo auditOldInfo = skuClassDA.GetSkuClassByID(doh, tran, skuClassInfo.SkuClassID, skuClassInfo.OwnerID, dataBaseID[0]);
                if (skuClassDA.UpdateSkuClass(doh, tran, skuClassInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<SkuClassInfo>(doh, tran, auditOldInfo, skuClassInfo, AuditAction.Update, pubParasInfo.UserID, "SKU_CLASS", dataBaseID);

                    ID = skuClassInfo.SkuClassID;
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);
            }
            finally
            {
                conn.Close();

            }
            return ID;

        }

        /// <summary>
        ///根据ID删除
        /// </summary>
        /// <param name="skuClassID"></param>
        /// <returns></returns>
        public string DeleteDetail(List<string> skuClassID, List<string> OwenrID, List<string> pk3)
        {
            // skuClassID and OwenrID are parallel lists: entry i of each forms one key, so OwenrID
            // needs at least as many entries as skuClassID.
            string IDList = string.Empty;
            DataBase doh = new DataBase();
            DbConnection conn = doh.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                List<SkuClassInfo> skuClassInfoList = new List<SkuClassInfo>();
                SkuClassInfo skuClassInfo = null;
                for (int i = 0; i < skuClassID.Count; i++ )
                {
                    // Each row is fetched before deletion so its last state can be audited.
                    skuClassInfo = skuClassDA.GetSkuClassByID(doh, tran, skuClassID[i], OwenrID[i], dataBaseID[0]);
                    
                    skuClassInfoList.Add(skuClassInfo);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();

                // One data access call deletes all keys. Audit and ID-list entries are written for
                // every requested ID only when that call reports at least one affected row.
                if (skuClassDA.DeleteSkuClass(doh, tran, skuClassID, OwenrID, dataBaseID) > 0)
                {
                    for (int i = 0; i < skuClassID.Count; i++)
                    {
                        auditBLL.InsertAuditData<SkuClassInfo>(doh, tran, skuClassInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "SKU_CLASS", dataBaseID);

                        IDList = IDList + skuClassID[i] + ",";
                    }

                    // Drops the trailing comma, e.g. "C1,C2," becomes "C1,C2".
                    IDList = IDList.Substring(0, IDList.Length - 1);
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Detail);
            }
            finally
            {
                conn.Close();
            }

            return IDList;
        }


        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Not supported for SKU classes; callers get NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion
    }
}
