/*
 * Implements IBaseInfo for location address records: listing, querying, reading, and inserting,
 * updating or deleting under audit. A constructor resolves the warehouse to a database id list,
 * and reads use its first entry. Insert and update first check the address against the location
 * site records through a second data-access object. Each write runs in its own connection and
 * transaction, writes the row and its audit entry together, then commits, or rolls back on an
 * exception. Each write returns the affected address ids, or an empty string when nothing changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// The public methods inside the region below are the IBaseInfo members; a caller can work
    /// through the interface.
    /// </summary>
    public class LocAddrBLL : IBaseInfo
    {
        private static readonly ILocAddrDA LocAddrDA = DataAccess.CreateLocAddrDA();
        // Common for Dataaccess starth
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Used only to check that the address's LocSiteID passes the site check before an insert
        /// or update.
        /// </summary>
        private static readonly ILocSiteDA LocSiteDA = DataAccess.CreateLocSiteDA();
        // Common for Dataaccess end

        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor on a successful lookup. Insert, Update and
        /// Delete read UserID and UserLanguage from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public LocAddrBLL()
        { }
        /// <summary>
        /// Alerts C002 on an empty warehouse id and C001 when no database is found; it never sets
        /// pubParasInfo.
        /// </summary>
        public LocAddrBLL(string currentWH)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(currentWH))
            {
                // 根据库房id获得dataBaseID
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                { PublicMethod.GetInstance().ShowAlertMessage("C001"); }
            }
            else
            { PublicMethod.GetInstance().ShowAlertMessage("C002"); }
        }

        /// <summary>
        /// Keeps the caller's parameters only when a database id list is found, and shows both
        /// alerts in the caller's language.
        /// </summary>
        public LocAddrBLL(PubParasInfo tempPubParasInfo)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // 根据库房id获得dataBaseID
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else 
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }

        #region IBaseInfo 成员
        /// <summary>
        /// 获得全部信息。
        /// </summary>
        /// <returns>全部信息。</returns>
        public DataSet GetAllInfo()
        {
            // Unlike the other entity wrappers here, only the database id is passed, with no
            // session parameters.
            return LocAddrDA.GetAllLocAddr(dataBaseID[0]);

        }
        /// <summary>
        /// 用户自定义查询条件查询时触发调用。
        /// </summary>
        /// <param name="obj">用户自定义查询条件。</param>
        /// <returns>查询结果。</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The as cast needs a LocAddrQueryEntity; otherwise the first property read throws
            // NullReferenceException. Each non-empty field adds one entry, for example City "Xi"
            // gives " CITY Xi". The list goes to GetLocAddrByQueryList with the entity.
            LocAddrQueryEntity queryEntity = obj as LocAddrQueryEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.LocAddrID))
            {
                queryList.Add(" LOC_ADDR_ID " + queryEntity.LocAddrID);
            }
            if (!string.IsNullOrEmpty(queryEntity.LocSiteID))
            {
                queryList.Add(" LOC_SITE_ID " + queryEntity.LocSiteID);
            }
            if (!string.IsNullOrEmpty(queryEntity.ContactName))
            {
                queryList.Add(" CONTACT_NAME " + queryEntity.ContactName);
            }
            if (!string.IsNullOrEmpty(queryEntity.Telephone))
            {
                queryList.Add(" TELEPHONE " + queryEntity.Telephone);
            }
            if (!string.IsNullOrEmpty(queryEntity.Email))
            {
                queryList.Add(" EMAIL " + queryEntity.Email);
            }
            if (!string.IsNullOrEmpty(queryEntity.Fax))
            {
                queryList.Add(" FAX " + queryEntity.Fax);
            }
            if (!string.IsNullOrEmpty(queryEntity.Province))
            {
                queryList.Add(" PROVINCE " + queryEntity.Province);
            }
            if (!string.IsNullOrEmpty(queryEntity.City))
            {
                queryList.Add(" CITY " + queryEntity.City);
            }
            if (!string.IsNullOrEmpty(queryEntity.Zip))
            {
                queryList.Add(" ZIP " + queryEntity.Zip);
            }
            if (!string.IsNullOrEmpty(queryEntity.Address))
            {
                queryList.Add(" ADDRESS " + queryEntity.Address);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsWeekendWork))
            {
                queryList.Add(" IS_WEEKEND_WORK " + queryEntity.IsWeekendWork);
            }
            if (!string.IsNullOrEmpty(queryEntity.Remark))
            {
                queryList.Add(" REMARK " + queryEntity.Remark);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            // condition over

            DataSet ds = LocAddrDA.GetLocAddrByQueryList(queryList, queryEntity, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID查询时触发调用。
        /// </summary>
        /// <param name="id">根据ID。</param>
        /// <returns>查询结果。</returns>
        public object GetInfoByID(string id)
        {
            // Returned as object to fit IBaseInfo, so callers cast it back to the address type.
            return LocAddrDA.GetLocAddrByID(id, dataBaseID[0]);
        }

        /// <summary>
        /// 新建时触发。 
        /// </summary>
        /// <param name="obj">控件中的数据。</param>
        /// <returns>影响的记录数。</returns>
        public string Insert(object obj)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // Any argument that is not a LocAddrInfo becomes null here.
                LocAddrInfo newInfo = obj as LocAddrInfo;

                // 校验货位地址ID的唯一性
                if (LocAddrDA.CheckLocAddrIDUnique(dataBase, tran, newInfo.LocAddrID, dataBaseID[0]))
                {
                    // Raised when CheckLocAddrIDUnique returns true for this address id.
                    PublicMethod.GetInstance().ShowAlertMessage("F2550_001", pubParasInfo.UserLanguage, new List<string>() { newInfo.LocAddrID});
                }
                // 根据ID校验货位地址存在性
                if (!LocSiteDA.CheckLocSiteIDUnique(dataBase, tran, newInfo.LocSiteID, dataBaseID[0]))
                {
                    // The result is negated here, unlike the address check above, so F2540_002 is
                    // raised when CheckLocSiteIDUnique returns false for the site id.
                    PublicMethod.GetInstance().ShowAlertMessage("F2540_002", pubParasInfo.UserLanguage, new List<string>() { newInfo.LocSiteID});
                }
                // 设置创建日期，修改日期，修改人
                newInfo.UpdatedBy = newInfo.CreatedBy;
                // UpdatedBy is copied from CreatedBy, and both dates come from separate
                // DateTime.Now calls.
                newInfo.CreatedDate = DateTime.Now;
                newInfo.UpdatedDate = DateTime.Now;

                // Returns the address id only when the insert reports at least one row.
                if (LocAddrDA.InsertLocAddr(dataBase, tran, newInfo, dataBaseID) > 0)
                {
                    // 插入审计日志
                    AuditDataBLL bll = new AuditDataBLL();
                    // The audit row shares the dataBase and tran, so it commits or rolls back with
                    // the insert.
                    bll.InsertAuditData<LocAddrInfo>(dataBase, tran, null, newInfo, AuditAction.Insert, pubParasInfo.UserID, "LOC_ADDR", dataBaseID[0]);

                    result = newInfo.LocAddrID;  //新建成功对数据库进行实际操作                           
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }


            return result;
        }

        /// <summary>
        /// 修改时触发。
        /// </summary>
        /// <param name="obj">控件中的数据。</param>
        /// <returns>影响的记录数。</returns>
        public string Update(object obj)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // Only UpdatedDate is refreshed here; CreatedBy and UpdatedBy keep the values the
                // caller set.
                LocAddrInfo newInfo = obj as LocAddrInfo;
                // 设置修改日期
                newInfo.UpdatedDate = DateTime.Now;

                // 根据ID校验货位地址存在性
                if (!LocSiteDA.CheckLocSiteIDUnique(dataBase, tran, newInfo.LocSiteID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2540_002", pubParasInfo.UserLanguage, new List<string>() { newInfo.LocSiteID});
                }

                // The old row is read inside the transaction after the site check and before the
                // update, so the audit entry records the earlier values.
                LocAddrInfo oldInfo = LocAddrDA.GetLocAddrByID(dataBase, tran, newInfo.LocAddrID, dataBaseID[0]);

                if (LocAddrDA.UpdateLocAddr(dataBase, tran, newInfo, dataBaseID) > 0)
                {
                    // 插入审计日志
                    AuditDataBLL bll = new AuditDataBLL();
                    // The audit row is written inside this transaction, and this call passes the
                    // whole database id list.
                    bll.InsertAuditData<LocAddrInfo>(dataBase, tran, oldInfo, newInfo, AuditAction.Update, pubParasInfo.UserID, "LOC_ADDR", dataBaseID);

                    result = newInfo.LocAddrID;  // 更新成功对数据库进行实际操作
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        /// <summary>
        /// 删除时触发。
        /// </summary>
        /// <param name="IDS">主键集合。</param>
        /// <returns>影响的记录数。</returns>
        public string Delete(List<string> IDS)
        {
            string result = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // Pre-delete snapshot used for the audit rows.
                List<LocAddrInfo> oldInfo = new List<LocAddrInfo>();
                LocAddrInfo info = null;
                // 插入审计日志时即是从数据库得到所有的需要删除的对象  因此为了防止删除时出现的并发问题可以在删除方法中调用
                foreach (string id in IDS)
                {
                    // Lookups follow the order of IDS, so oldInfo[i] always belongs to IDS[i].
                    info = LocAddrDA.GetLocAddrByID(dataBase, tran, id, dataBaseID[0]);
                    oldInfo.Add(info);
                }

                AuditDataBLL bll = new AuditDataBLL();
                // Audit rows are written for every requested id, but only when the delete reports
                // at least one row removed.
                if (LocAddrDA.DeleteLocAddr(dataBase, tran, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // 插入审计日志
                        bll.InsertAuditData<LocAddrInfo>(dataBase, tran, oldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "LOC_ADDR", dataBaseID);

                        result += IDS[i] + ",";
                    }

                    // Drops the trailing comma. For example, ["A1","A2"] builds "A1,A2," and then
                    // returns "A1,A2".
                    result = result.Substring(0, result.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }


        #endregion
    }
}
