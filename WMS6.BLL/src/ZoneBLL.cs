/*
 * Business layer for storage zones, implementing IBaseInfo with object-typed inputs. The
 * constructor turns the warehouse into database IDs. Reads and checks use the first ID, while
 * inserts, updates and deletes pass the whole list. Insert and Update first check the zone's
 * pick-to, inbound and outbound locations through the location data layer and show alerts for any
 * that fail. They then write the zone and an audit entry without a transaction. Delete instead
 * runs its reads, the delete and the audit entries inside one transaction. Any exception in the
 * write methods is logged to file, and the method returns an empty string.
 */
namespace WMS6.BLL
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using WMS6.Common;
    using WMS6.DataEntity;
    using WMS6.IDAL;
    using WMS6.DALFactory;
    using WMS6.DBUtility;

    /// <summary>
    /// ZoneBLL类
    /// </summary>
    public class ZoneBLL : IBaseInfo
    {
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        /// <summary>
        /// Location data access, used only for the location checks in Insert and Update.
        /// </summary>
        private static readonly ILocationDA LotDA = DataAccess.CreateLocationDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Null when the constructor took an alert branch. Otherwise element 0 serves reads and
        /// checks, and the full list goes to InsertZone, UpdateZone and DeleteZone.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// This form leaves pubParasInfo null; only the PubParasInfo constructor assigns it.
        /// </summary>
        public ZoneBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
                return;
            }
        }

        /// <summary>
        /// tempPubParasInfo must be non-null. On success the caller's object is kept by reference
        /// and supplies UserLanguage for alerts and UserID for audits.
        /// </summary>
        public ZoneBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    return;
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
                return;
            }
        }

        #region 获取数据
        /// <summary>
        /// 获取Zone信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetAllInfo()
        {
            return zoneDA.GetAllZone(dataBaseID[0]);
        }

        /// <summary>
        /// GetInfoByQueryEntity
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj is cast with 'as', so a non-ZoneQueryEntity yields null. The first property read
            // then throws out of this method, which has no catch.
            WMS6.QueryEntity.ZoneQueryEntity myQuery = obj as WMS6.QueryEntity.ZoneQueryEntity;
            List<string> zoneQueryList = new List<string>();

            // Each non-empty field adds column name plus raw value, e.g. MaxCube "10" gives "
            // MAX_CUBE 10". The limits are strings, so they pass through as text.
            if (!string.IsNullOrEmpty(myQuery.IsActive))
            {
                zoneQueryList.Add(" IS_ACTIVE " + myQuery.IsActive); //是否生效
            }
            if (!string.IsNullOrEmpty(myQuery.ZoneID))
            {
                zoneQueryList.Add(" Zone_ID " + myQuery.ZoneID); //库区
            }
            if (!string.IsNullOrEmpty(myQuery.MaxCube))
            {
                zoneQueryList.Add(" MAX_CUBE " + myQuery.MaxCube); //最大体积
            }
            if (!string.IsNullOrEmpty(myQuery.MaxWeight))
            {
                zoneQueryList.Add(" MAX_WEIGHT " + myQuery.MaxWeight); //最大重量
            }
            if (!string.IsNullOrEmpty(myQuery.MaxCasecnt))
            {
                zoneQueryList.Add(" MAX_CASECNT " + myQuery.MaxCasecnt); //最大件数
            }
            DataSet ds = zoneDA.GetZoneByQueryList(zoneQueryList, myQuery, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 按照ID查询
        /// </summary>
        /// <returns></returns>
        public object GetInfoByID(string zoneID)
        {

            // The data layer's zone is returned typed as object, so callers must cast it back to
            // ZoneInfo.
            return zoneDA.GetZoneByID(zoneID, dataBaseID[0]);
        }
        #endregion

        #region Add Update Delete
        /// <summary>
        /// No transaction is used. The checks, the insert and the audit are separate calls, so
        /// nothing here rolls the insert back if the audit call throws.
        /// </summary>
        public string Insert(object obj)
        {
            string result = string.Empty;

            try
            {
                ZoneInfo myZone = obj as ZoneInfo;
                // Each non-empty location is checked with CheckLocationIDUnique. A false result
                // shows F2310_001, F2310_002 or F2310_003 for pick-to, inbound and outbound in
                // turn, with the location as the message argument.
                if (!string.IsNullOrEmpty(myZone.PickToLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.PickToLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_001", pubParasInfo.UserLanguage, new List<string>() { myZone.PickToLoc });
                    }
                }
                if (!string.IsNullOrEmpty(myZone.InLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.InLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_002", pubParasInfo.UserLanguage, new List<string>() { myZone.InLoc });
                    }
                }
                if (!string.IsNullOrEmpty(myZone.OutLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.OutLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_003", pubParasInfo.UserLanguage, new List<string>() { myZone.OutLoc });
                    }
                }

                // A true result from CheckZoneIDUnique shows F2340_005 with the zone ID.
                if (zoneDA.CheckZoneIDUnique(myZone.ZoneID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_005", pubParasInfo.UserLanguage, new List<string>() { myZone.ZoneID });
                }
                // The creator is copied to UpdatedBy, and both dates come from DateTime.Now.
                myZone.UpdatedBy = myZone.CreatedBy;
                myZone.CreatedDate = DateTime.Now;
                myZone.UpdatedDate = DateTime.Now;
                // The audit uses the overload without a transaction and gets only the first
                // database ID. The audit and the returned ID both depend on the insert reporting
                // rows.
                if (zoneDA.InsertZone(myZone, dataBaseID) > 0)
                {
                    AuditDataBLL bo = new AuditDataBLL();
                    bo.InsertAuditData<ZoneInfo>(null, myZone, AuditAction.Insert, pubParasInfo.UserID, "ZONE", dataBaseID[0]);
                    result = myZone.ZoneID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            return result;
        }

        public string Update(object obj)
        {
            string result = string.Empty;
            try
            {
                ZoneInfo myZone = obj as ZoneInfo;

                // Same three location checks and alert codes as Insert. Update does not repeat the
                // zone-ID check and does not set any dates.
                if (!string.IsNullOrEmpty(myZone.PickToLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.PickToLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_001", pubParasInfo.UserLanguage, new List<string>() { myZone.PickToLoc });
                    }
                }
                if (!string.IsNullOrEmpty(myZone.InLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.InLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_002", pubParasInfo.UserLanguage, new List<string>() { myZone.InLoc });
                    }
                }
                if (!string.IsNullOrEmpty(myZone.OutLoc))
                {
                    if (!LotDA.CheckLocationIDUnique(myZone.OutLoc,dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2310_003", pubParasInfo.UserLanguage, new List<string>() { myZone.OutLoc });
                    }
                }
                // The current zone is read before the update to serve as the audit's before-value;
                // this read is not in a transaction.
                ZoneInfo old = zoneDA.GetZoneByID(myZone.ZoneID, dataBaseID[0]);
                if (zoneDA.UpdateZone(myZone, dataBaseID) > 0)
                {
                    AuditDataBLL bo = new AuditDataBLL();
                    bo.InsertAuditData<ZoneInfo>(old, myZone, AuditAction.Update, pubParasInfo.UserID, "ZONE", dataBaseID[0]);
                    result = myZone.ZoneID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }

            return result;
        }

        public string Delete(List<string> zoneIDS)
        {
            string result = string.Empty;
            // The connection and transaction are opened before try, so failures there propagate
            // uncaught.
            DataBase db =new DataBase();
            System.Data.Common.DbConnection cnn = db.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            try
            {
                List<ZoneInfo> zoneInfoList = new List<ZoneInfo>();
                ZoneInfo myZone = null;
                // Before-values are gathered in zoneIDS order, so zoneInfoList[i] pairs with
                // zoneIDS[i] in the audit loop.
                foreach (var zoneID in zoneIDS)
                {
                     myZone = zoneDA.GetZoneByID(db, myTrans, zoneID, dataBaseID[0]);
                    zoneInfoList.Add(myZone);
                }
                AuditDataBLL bo = new AuditDataBLL();
                // Any positive count audits every ID with its before-value and builds the result.
                // For example, ["Z1","Z2"] gives "Z1,Z2," and the Substring then trims it to
                // "Z1,Z2".
                var diao = zoneDA.DeleteZone(db, myTrans, zoneIDS, dataBaseID);
                if (diao > 0)
                {
                    for (int i = 0; i < zoneIDS.Count; i++)
                    {
                        bo.InsertAuditData<ZoneInfo>(db, myTrans, zoneInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "ZONE", dataBaseID[0]);
                        result = result + zoneIDS[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }
                // One commit covers the reads, the delete and all audit entries; on exception they
                // all roll back together.
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        #endregion


    }
}
