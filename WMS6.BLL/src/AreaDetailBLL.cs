/*
 * Business layer for area-to-zone detail rows. The constructors resolve the warehouse's database
 * ID list once. Each method then forwards reads and writes to a shared area-detail data access
 * object, reading with the first database ID and writing with the whole list. Inserts first check
 * the zone through the zone data access object and the area/zone pair through the detail data
 * access object, and report problems as alert codes through PublicMethod. A successful write is
 * followed by an AuditDataBLL record holding the before and after entities. Only the delete shares
 * one explicit connection and transaction across its reads, delete and audit writes.
 */
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.Common;
using System.Collections.Generic;
using System;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Detail-level counterpart of the base-info business classes: rows are addressed by an area ID
    /// plus a zone ID rather than a single key.
    /// </summary>
    public class AreaDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Static, so one data access object per type is created through the DataAccess factory and
        /// shared by every instance.
        /// </summary>
        private static readonly IAreaDetailDA areaDetailDA = DataAccess.CreateAreaDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        /// <summary>
        /// Database IDs for the current warehouse; index 0 is used for reads and lookups, the whole
        /// list for insert, update and delete. Stays null with the parameterless constructor, an
        /// empty warehouse or a failed lookup.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Supplies UserLanguage for alerts and UserID for audit records; it is only assigned by
        /// the PubParasInfo constructor after the database lookup succeeds.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so every method that indexes dataBaseID needs
        /// one of the other constructors.
        /// </summary>
        public AreaDetailBLL()
        {
        }

        /// <summary>
        /// Raises C001 when the warehouse maps to no database IDs and C002 when no warehouse is
        /// given. It never sets pubParasInfo, so insert, update and delete, which read UserLanguage
        /// or UserID, need the PubParasInfo constructor.
        /// </summary>
        public AreaDetailBLL(string currentWH)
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
        /// Same lookup as the string constructor, but alerts use the caller's language and the
        /// parameters are kept for later alerts and audits.
        /// </summary>
        public AreaDetailBLL(PubParasInfo tempPubParasInfo)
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
                    // The freshly created instance is replaced on the next line, so the field ends
                    // up holding the caller's argument.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region 明细接口

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            // Reads use only the first database ID of the warehouse.
            DataSet ds = areaDetailDA.GetAllAreaDetail(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据查询实体获取所有
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // The argument is cast with as, so it must be an AreaQueryEntity for the AreaID read
            // below.
            AreaQueryEntity info = obj as AreaQueryEntity;
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(info.AreaID))
            {
                // Each filter is the column name followed by the entity's raw value; AreaID "A1"
                // becomes " AREA_ID A1". No other field of the query entity is added here.
                whereList.Add(" AREA_ID " + info.AreaID);
            }
            // The data access object receives both the filter list and the whole query entity.
            DataSet ds = areaDetailDA.GetAreaDetailByQueryList(whereList, info, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID获取详细信息
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // mainID selects every detail row of one area; subID is not used for this lookup.
            List<AreaDetailInfo> detailList = areaDetailDA.GetAreaDetailByAreaID(mainID, dataBaseID[0]);

            List<object> ret = null;
            // No rows gives null, not an empty list, so callers must test for null. Three rows
            // give a three-element list in the order the data access object returned them.
            if (detailList != null && detailList.Count > 0)
            {
                ret = new List<object>();

                for (int i = 0; i < detailList.Count; i++)
                {
                    ret.Add(detailList[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// 根据ID获取详细信息
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID, string subID,string pk3)
        {
            // Looks the row up by area ID and zone ID; pk3 plays no part in the lookup.
            AreaDetailInfo info = areaDetailDA.GetAreaDetailByID(mainID,subID, dataBaseID[0]);
            return info;
        }

        /// <summary>
        /// 插入(明细)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            AreaDetailInfo info = obj as AreaDetailInfo;
            string ret = string.Empty;
            try
            {
                // A false result from the zone check raises F2340_003 with the zone ID.
                if (!zoneDA.CheckZoneIDUnique(info.ZoneID, dataBaseID[0]))
                {
                    //库区ID不存在
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_003", pubParasInfo.UserLanguage, new List<string> { info.ZoneID });
                }
                // A true result from the pair check raises F2340_002 with the area and zone IDs.
                if (areaDetailDA.CheckAreaDetailIDUnique(info.AreaID,info.ZoneID,dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_002", pubParasInfo.UserLanguage, new List<string> { info.AreaID,info.ZoneID });
                }
                if (info != null)
                {
                    // The creator is also recorded as the last updater, and both timestamps come
                    // from separate reads of the local clock.
                    info.UpdatedBy = info.CreatedBy;
                    info.CreatedDate = DateTime.Now;
                    info.UpdatedDate = DateTime.Now;
                    // The insert receives the full database ID list. The audit record and the
                    // returned area ID are only produced when at least one row was written;
                    // otherwise the result stays empty.
                    if (areaDetailDA.InsertAreaDetail(info, dataBaseID) > 0)
                    {
                        AuditDataBLL opeLog = new AuditDataBLL();
                        opeLog.InsertAuditData<AreaDetailInfo>(null, info, AuditAction.Insert, pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);
                        ret = info.AreaID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed insert reaches the caller as
                // an empty string.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return ret;
        }

        /// <summary>
        /// 更新(明细)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string ret = string.Empty;
            try
            {
                AreaDetailInfo info = obj as AreaDetailInfo;
                // The stored row is read before the update so the audit record can hold the before
                // and after values.
                AreaDetailInfo oldInfo = areaDetailDA.GetAreaDetailByID(info.AreaID,info.ZoneID, dataBaseID[0]);
                if (areaDetailDA.UpdateAreaDetail(info, dataBaseID) > 0)
                {
                    AuditDataBLL opeLog = new AuditDataBLL();
                    opeLog.InsertAuditData<AreaDetailInfo>(oldInfo, info, AuditAction.Update, pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);
                    // Returns area and zone joined by a comma, for example "A1,Z1"; an update that
                    // touches no rows returns an empty string.
                    ret = info.AreaID + "," + info.ZoneID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }

            return ret;
        }

        /// <summary>
        /// 删除(明细)
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subId"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string ret = string.Empty;

            // One connection and transaction carry the reads, the delete and every audit record,
            // so they commit or roll back together. The finally block closes the connection.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // The two key lists are paired by index, so a length difference raises F2340_004.
                if (mainID.Count != subId.Count)
                {
                    //不一致的地方
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_004", pubParasInfo.UserLanguage);
                }

                List<AreaDetailInfo> areaInfoList = new List<AreaDetailInfo>();
                AreaDetailInfo areaInfo = null;
                // Rows are read before deletion inside the same transaction; areaInfoList[i]
                // therefore matches mainID[i] and subId[i] for the audit loop.
                for (int i = 0; i < mainID.Count; i++)
                {
                    areaInfo = areaDetailDA.GetAreaDetailByID(dataBase, trans, mainID[i], subId[i], dataBaseID[0]);
                    areaInfoList.Add(areaInfo);
                }
                
                AuditDataBLL opeLog = new AuditDataBLL();
                // Audit records and result text are only produced when the delete reports a
                // positive count, but the transaction is committed either way.
                if (areaDetailDA.DeleteAreaDetail(dataBase,trans,mainID,subId,dataBaseID) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        opeLog.InsertAuditData<AreaDetailInfo>(dataBase, trans, areaInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);

                        // Pairs are joined as area,zone followed by ';'. For mainID ["A1","A2"]
                        // and subId ["Z1","Z2"] this builds "A1,Z1;A2,Z2;".
                        ret = ret + mainID[i]+","+subId[i]+";";
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back discards the delete together with any audit rows written so far.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            // Strips the trailing ';', so the example above returns "A1,Z1;A2,Z2". Nothing deleted
            // returns an empty string.
            if (ret.Length > 0)
                return ret.Substring(0,ret.Length-1);
            else
                return "";
        }
        #endregion 

        /// <summary>
        /// Area detail rows have no active-flag toggle here; every call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
