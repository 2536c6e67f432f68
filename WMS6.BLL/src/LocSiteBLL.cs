/*
 * Provides create, read, update and delete operations for location-site records in the database
 * chosen by the warehouse code given at construction. A constructor resolves the warehouse code to
 * a list of database IDs through the common-method data access. Reads pass only the first ID to
 * the location-site data access, while Insert, Update and Delete pass either the whole list or its
 * first entry. Each write opens its own connection and transaction, makes the change, and writes
 * an audit record in the same transaction when rows were affected, then commits. Any exception
 * rolls the transaction back and goes to the common error handler, and the connection is closed in
 * every case.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements IBaseInfo, so callers pass records and query entities as object and each method
    /// casts them to the location-site types.
    /// </summary>
    public class LocSiteBLL : IBaseInfo
    {
        /// <summary>
        /// Both data-access objects are static, so every LocSiteBLL instance shares them; the
        /// DataAccess factory creates them once.
        /// </summary>
        private static readonly ILocSiteDA LocSiteDA = DataAccess.CreateLocSiteDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs for the current warehouse. It stays null after the parameterless
        /// constructor, when the warehouse code is empty, or when the lookup finds nothing.
        /// </summary>
        List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, and only after the lookup succeeds. Insert,
        /// Update and Delete read UserID from it, and Insert also reads UserLanguage, so those
        /// methods need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo unset. Every data method indexes dataBaseID, so one
        /// of the other constructors has to be used before calling them.
        /// </summary>
        public LocSiteBLL()
        { }

        /// <summary>
        /// An empty code triggers alert C002, and a null lookup result triggers C001. This
        /// constructor never sets pubParasInfo.
        /// </summary>
        public LocSiteBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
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
        /// Runs the same checks as the string constructor but passes the user's language to each
        /// alert. tempPubParasInfo itself has to be non-null, because CurrentWH is read before
        /// anything else.
        /// </summary>
        public LocSiteBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new object is replaced on the next line, so the field ends up pointing
                    // at the caller's own instance.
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
        /// 得到所有的信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetAllInfo()
        {
            // Reads only from the first database ID that the warehouse lookup resolved.
            return LocSiteDA.GetAllLocSite(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件查询
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public System.Data.DataSet GetInfoByQueryEntity(object obj)
        {
            // Each non-empty field adds one fragment made of a column name followed directly by
            // the field's value. For example, a LocSiteID of "X" adds " LOC_SITE_ID X". Null or
            // empty fields add nothing, so an empty query entity sends an empty list.
            LocSiteQueryEntity queryEntity = obj as LocSiteQueryEntity;
            List<string> searchList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.LocSiteID))
            {
                searchList.Add(" LOC_SITE_ID " + queryEntity.LocSiteID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                searchList.Add(" DESCR " + queryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                searchList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            // The data access receives both the fragment list and the full query entity.
            DataSet dsTotal = LocSiteDA.GetLocSiteByQueryList(searchList, queryEntity, dataBaseID[0]);
            return dsTotal;
        }

        /// <summary>
        /// 得到指定ID的信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            return LocSiteDA.GetLocSiteByID(id, dataBaseID[0]);
        }

        /// <summary>
        /// 添加一条新记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert reports affected rows, so the caller gets the new ID
            // only on success.
            string conReturn = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                LocSiteInfo locSiteInfo = obj as LocSiteInfo;
                // The check runs inside the new transaction. When it returns true, alert F2540_001
                // is shown with the ID as its argument.
                if (LocSiteDA.CheckLocSiteIDUnique(db, trans, locSiteInfo.LocSiteID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2540_001", pubParasInfo.UserLanguage, new List<string> { locSiteInfo.LocSiteID });

                }
                // The creator is also recorded as the last updater. The created and updated times
                // come from two separate clock reads.
                locSiteInfo.UpdatedBy = locSiteInfo.CreatedBy;
                locSiteInfo.CreatedDate = System.DateTime.Now;
                locSiteInfo.UpdatedDate = System.DateTime.Now;
                // The audit record is written only when the insert reports at least one row. Its
                // null "before" value together with AuditAction.Insert marks this as a creation.
                if (LocSiteDA.InsertLocSite(db, trans, locSiteInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<LocSiteInfo>(db, trans, null, locSiteInfo, AuditAction.Insert, this.pubParasInfo.UserID, "LOC_SITE", dataBaseID[0]);
                    conReturn = locSiteInfo.LocSiteID;
                }
                // Commits only after both the insert and its audit record, so they succeed or roll
                // back together.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                // Runs on success and on failure, so the connection never stays open.
                conn.Close();
            }
            return conReturn;
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            string conReturn = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                LocSiteInfo locSiteInfo = obj as LocSiteInfo;
                // Only the update time is stamped here, and UpdatedBy is stored as the caller
                // supplied it.
                locSiteInfo.UpdatedDate = System.DateTime.Now;
                // The stored row is read inside the same transaction before the update, and it
                // becomes the "before" image in the audit record.
                LocSiteInfo oldLocSiteInfo = LocSiteDA.GetLocSiteByID(db, trans, locSiteInfo.LocSiteID, dataBaseID[0]);
                if (LocSiteDA.UpdateLocSite(db, trans, locSiteInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<LocSiteInfo>(db, trans, oldLocSiteInfo, locSiteInfo, AuditAction.Update, this.pubParasInfo.UserID, "LOC_SITE", dataBaseID);
                    // Returns the ID only when the update affected rows. Otherwise the caller gets
                    // an empty string.
                    conReturn = locSiteInfo.LocSiteID;
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return conReturn;
        }

        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            string conReturn = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                List<LocSiteInfo> locSiteInfoList = new List<LocSiteInfo>();
                LocSiteInfo locSiteInfo = null;
                foreach (string id in IDS)
                {
                    // Each record is loaded before the delete and added in the same order as IDS,
                    // so locSiteInfoList[i] always matches IDS[i] when auditing.
                    locSiteInfo = LocSiteDA.GetLocSiteByID(db, trans, id, dataBaseID[0]);
                    locSiteInfoList.Add(locSiteInfo);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                // All IDs are deleted in one data-access call, and auditing happens only when that
                // call reports affected rows.
                if (LocSiteDA.DeleteLocSite(db, trans, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        //审计数据
                        auditData.InsertAuditData<LocSiteInfo>(db, trans, locSiteInfoList[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "LOC_SITE", dataBaseID);
                        // One audit record is written per requested ID, and the IDs are joined
                        // with commas. For IDS ["A","B"] this builds "A,B,".
                        conReturn = conReturn + IDS[i] + ",";
                    }
                    // Removes the trailing comma, so "A,B," becomes "A,B".
                    conReturn = conReturn.Substring(0, conReturn.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return conReturn;
        }
    }
}
