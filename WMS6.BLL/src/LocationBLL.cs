/*
 * Maintains storage locations: queries, single inserts, updates and deletes, and a bulk import
 * from a string grid. Each instance resolves a list of database IDs from the current warehouse.
 * The first entry is passed to the data-access calls as the database to work in, while some update
 * and delete calls get the whole list. Every write method opens its own connection and transaction
 * and runs its checks and writes through shared static ILocationDA and IZoneDA objects, then
 * commits. Insert, Update and Delete also add audit rows through AuditDataBLL. An exception rolls
 * the transaction back and is logged through CommonErrorHandler rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Arguments typed object are cast with as, so a value of another type becomes null.
    /// </summary>
    public class LocationBLL : IBaseInfo
    {
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        /// <summary>
        /// Resolved database IDs for the warehouse; stays null when the warehouse code is empty.
        /// Index 0 is read by most queries and writes.
        /// </summary>
        private  List<string> dataBaseID;
        /// <summary>
        /// Caller's session parameters, whose user ID and language are used for alerts, audit rows
        /// and import messages. Set only by the PubParasInfo constructor, and only when the
        /// database IDs resolve; otherwise null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public LocationBLL(string currentWH)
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
        /// Same resolution as the string constructor, but the warehouse and alert language come
        /// from the parameter object.
        /// </summary>
        public LocationBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    // The new instance is replaced at once, so the field shares the caller's
                    // object.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 根据当前登陆用户所在仓库获取所有库位信息
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllInfo()
        {
            // Uses the first database ID; pubParasInfo is null here if the string constructor was
            // used.
            return locationDA.GetAllLocation(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 根据查询条件获取库位信息
        /// </summary>
        /// <param name="obj">LocationQueryEntity</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            LocationQueryEntity locationQueryEntity = obj as LocationQueryEntity;
            // Each non-empty filter becomes the column name followed by the raw entity value, so
            // the value itself supplies the comparison. For example, IsActive "= 'Y'" yields "
            // loc.IS_ACTIVE = 'Y'".
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(locationQueryEntity.IsActive))
            {
                queryList.Add(" loc.IS_ACTIVE " + locationQueryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(locationQueryEntity.Loc))
            {
                queryList.Add(" loc.LOC " + locationQueryEntity.Loc);
            }
            if (!string.IsNullOrEmpty(locationQueryEntity.ZoneID))
            {
                queryList.Add(" loc.ZONE_ID " + locationQueryEntity.ZoneID);
            }
            // The fragment list goes to the data layer together with the entity; an empty list
            // means no filter was added here.
            DataSet ds = locationDA.GetLocationByQueryList(queryList, locationQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据库位ID获取一条库位记录
        /// </summary>
        /// <param name="locationID">库位ID</param>
        /// <returns>LocationInfo</returns>
        public object GetInfoByID(string locationID)
        {
            // Reads without a transaction, unlike the overload that Update and Delete call with db
            // and trans.
            return locationDA.GetLocationByID(locationID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 插入一条LocationInfo的数据
        /// </summary>
        /// <param name="obj">LocationInfo</param>
        /// <returns>库位ID</returns>
        public string Insert(object obj)
        {
            string result = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            // Every check, write and audit row below runs inside this one transaction, which is
            // committed only after all of them.
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                LocationInfo locationInfo = obj as LocationInfo;
                //校验库位代码是否已存在
                if (locationDA.CheckLocationIDUnique(db, trans, locationInfo.Loc, dataBaseID[0]))
                {
                    // A true result from CheckLocationIDUnique means the code already exists;
                    // alert F2330_001 carries the duplicate code.
                    PublicMethod.GetInstance().ShowAlertMessage("F2330_001", pubParasInfo.UserLanguage, new List<string> { locationInfo.Loc });
                }
                //获取储区信息
                ZoneInfo zoneInfo = zoneDA.GetZoneByID(db, trans, locationInfo.ZoneID, dataBaseID[0]);
                //校验储区代码存在并可用
                if (!zoneDA.CheckZoneIDUnique(db, trans, locationInfo.ZoneID, dataBaseID[0]))
                {
                    // A false result from CheckZoneIDUnique means the zone failed the check, so
                    // alert F2330_002 names the zone ID.
                    PublicMethod.GetInstance().ShowAlertMessage("F2330_002", pubParasInfo.UserLanguage, new List<string> { locationInfo.ZoneID });
                }

                // The creator is recorded as the last updater, and both timestamps take the
                // server's local time.
                locationInfo.UpdatedBy = locationInfo.CreatedBy;
                locationInfo.CreatedDate = DateTime.Now;
                locationInfo.UpdatedDate = DateTime.Now;
                //插入库位记录
                if (locationDA.InsertLocation(db, trans, locationInfo, dataBaseID[0]) > 0)
                {
                    //获取审计数据BLL
                    AuditDataBLL adBll = new AuditDataBLL();
                    //增加审计记录
                    adBll.InsertAuditData(db, trans, null, locationInfo, AuditAction.Insert, pubParasInfo.UserID, "LOCATION", dataBaseID);
                    // The code is returned only when the insert affected a row; otherwise the
                    // result stays empty, though the transaction still commits.
                    result = locationInfo.Loc;
                }

                //提交数据库
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back undoes the location and its audit row together.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Closed in finally, so the connection is released on success and failure alike.
                conn.Close();
            }
            //返回库位ID
            return result;
        }

        /// <summary>
        /// 修改一条LocationInfo的数据
        /// </summary>
        /// <param name="obj">LocationInfo</param>
        /// <returns>库位ID</returns>
        public string Update(object obj)
        {
            string result = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                LocationInfo locationInfo = obj as LocationInfo;
                // Only UpdatedDate is stamped here; UpdatedBy comes in with the caller's object.
                locationInfo.UpdatedDate = DateTime.Now;
                //校验储区代码存在并可用

                if (!zoneDA.CheckZoneIDUnique(db, trans, locationInfo.ZoneID, dataBaseID[0]))
                {
                    // Same zone rule as Insert: a false result raises F2330_002.
                    PublicMethod.GetInstance().ShowAlertMessage("F2330_002", pubParasInfo.UserLanguage, new List<string> { locationInfo.ZoneID });
                }
                //获取原来的记录作为审计数据的原始数据
                LocationInfo oldLocationInfo = locationDA.GetLocationByID(db, trans, locationInfo.Loc, dataBaseID[0], pubParasInfo);
                //修改库位记录
                if (locationDA.UpdateLocation(db, trans, locationInfo, dataBaseID) > 0)
                {
                    //获取审计数据BLL
                    AuditDataBLL adBll = new AuditDataBLL();
                    //增加审计记录
                    adBll.InsertAuditData(db, trans, oldLocationInfo, locationInfo, AuditAction.Update, pubParasInfo.UserID, "LOCATION", dataBaseID);
                    // The old image was read before UpdateLocation in the same transaction, so the
                    // audit row pairs pre-update and post-update values. Reading it afterwards
                    // would record the new values twice.
                    result = locationInfo.Loc;
                }
                //提交数据库
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Undoes both the update and its audit row.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            // Empty when no row matched the code or the update threw.
            return result;
        }

        /// <summary>
        /// 根据库位ID删除一条库位数据
        /// </summary>
        /// <param name="locationID">库位ID</param>
        /// <returns>库位ID</returns>
        public string Delete(List<string> locationID)
        {
            string result = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                //获取原来的记录作为审计数据的原始数据
                List<LocationInfo> oldLocationInfo = new List<LocationInfo>();
                // Old records are read first and kept in the order of locationID, so index i in
                // both lists refers to the same location when the audit rows are written.
                LocationInfo locationInfo = null;
                foreach (string locID in locationID)
                {
                    locationInfo = locationDA.GetLocationByID(db, trans, locID, dataBaseID[0], pubParasInfo);
                    oldLocationInfo.Add(locationInfo);
                }

                //删除库位记录
                AuditDataBLL adBll = new AuditDataBLL();
                // DeleteLocation receives the whole code list and the whole database ID list in
                // one call. Audit rows and the result are produced only if it reports affected
                // rows.
                if (locationDA.DeleteLocation(db, trans, locationID, dataBaseID) > 0)
                {
                    for (int i = 0; i < locationID.Count; i++)
                    {
                        //增加审计记录
                        adBll.InsertAuditData(db, trans, oldLocationInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "LOCATION", dataBaseID);
                        // Codes are joined with commas, so ["A1","A2"] builds "A1,A2,".
                        result += locationID[i] + ",";
                    }
                    // Cutting the last character removes the trailing comma, giving "A1,A2".
                    result = result.Substring(0, result.Length - 1);
                }

                //提交数据库
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the deletions and their audit rows together.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            //返回库位ID
            return result;
        }

        /// <summary>
        /// 库位导入
        /// </summary>
        /// <param name="ImportByData">导入数据</param>
        /// <param name="IsUpdate">更新</param>
        public string LocImportByData(string[][] ImportByData, string IsUpdate)
        {
            // Collects the codes of newly inserted locations, each followed by a semicolon.
            string sFailureMessage = string.Empty;
            // Accumulates per-location messages separated by <br/>; this is the string the method
            // returns.
            string result = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;

            //开启数据库连接
            conn.Open();
            //开启事务
            DbTransaction trans = conn.BeginTransaction();
            // The whole import runs in one transaction. Rows already written are kept only if the
            // loop finishes, and an exception not caught per row rolls back every row.
            try
            {
                // Row 0 is the header row: each column's header text picks the field, so columns
                // may come in any order and data rows start at index 1.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    LocationInfo locationInfo = new LocationInfo();
                    //循环列
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        try
                        {
                            // Empty cells are skipped, leaving that field at its LocationInfo
                            // default.
                            if (!string.IsNullOrEmpty(ImportByData[i][j]))
                            {
                                // Header matching is exact, so a header that matches no case is
                                // ignored, including one with extra spaces.
                                switch (ImportByData[0][j])
                                {
                                    case "货位代码":
                                        locationInfo.Loc = ImportByData[i][j];
                                        break;
                                    case "路线顺序":
                                        locationInfo.LogicalLoc = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "储区":
                                        locationInfo.ZoneID = ImportByData[i][j];
                                        break;
                                    case "货位用途":
                                        locationInfo.LocUsage = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "货位种类":
                                        locationInfo.LocCategory = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "货位属性":
                                        locationInfo.LocFlag = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "周转类型":
                                        locationInfo.Abc = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "处理方式":
                                        locationInfo.LocHandling = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "货品混放":
                                        locationInfo.IsMultiSku = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "批次混放":
                                        locationInfo.IsMultiLot = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                    case "长":
                                        // Dimensions pass through float first, so "1.1" becomes
                                        // 1.10000002384186 as a double; volume and weight convert
                                        // straight to double.
                                        locationInfo.Length = (double)Convert.ToSingle(ImportByData[i][j]);
                                        break;
                                    case "宽":
                                        locationInfo.Width = (double)Convert.ToSingle(ImportByData[i][j]);
                                        break;
                                    case "高":
                                        locationInfo.Height = (double)Convert.ToSingle(ImportByData[i][j]);
                                        break;
                                    case "容积":
                                        locationInfo.CubicCapacity = Convert.ToDouble(ImportByData[i][j]);
                                        break;
                                    case "承重":
                                        locationInfo.WeightCapacity = Convert.ToDouble(ImportByData[i][j]);
                                        break;
                                    case "托盘数量":
                                        // A non-integer pallet count such as "2.5" throws and is
                                        // caught below.
                                        locationInfo.StackLimit = Convert.ToInt32(ImportByData[i][j]);
                                        break;
                                    case "创建人":
                                        locationInfo.CreatedBy = (!string.IsNullOrEmpty(ImportByData[i][j]) ? ImportByData[i][j] : "");
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A conversion error is reported only if the code was read from an
                            // earlier column, so only a grid with the code column first has every
                            // bad cell reported. The failing field keeps its default and the row
                            // carries on.
                            if (!string.IsNullOrEmpty(locationInfo.Loc))
                            {
                                result += ex.Message + locationInfo.Loc + "（数据内容异常,导入失败）;<br/>";
                            }
                        }

                    }
                    // Imported locations start active, with status OK, marked not system-created,
                    // and with the creator as updater.
                    locationInfo.IsActive = "Y";
                    locationInfo.Status = "OK";
                    locationInfo.IsLoseID = "";
                    locationInfo.SystemCreated = "N";
                    locationInfo.UpdatedBy = locationInfo.CreatedBy;
                    // Rows without a location code are dropped with no message.
                    if (!string.IsNullOrEmpty(locationInfo.Loc))
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(locationInfo.LogicalLoc))
                            {
                                // With no route sequence, the location code is used, e.g. code
                                // A-01 gets route sequence A-01.
                                locationInfo.LogicalLoc = locationInfo.Loc;
                            }
                            //校验储区代码存在并可用
                            if (!zoneDA.CheckZoneIDUnique(db, trans, locationInfo.ZoneID, dataBaseID[0]))
                            {
                                // A zone that fails the check skips the row with message C003; the
                                // location code is checked only after the zone passes.
                                result += locationInfo.Loc + PublicMethod.GetInstance().GetGlobalMsgResource("C003", pubParasInfo.UserLanguage) + "<br/>";
                            }
                            //校验货位代码是否已存在
                            else if (locationDA.CheckLocationIDUnique(db, trans, locationInfo.Loc, dataBaseID[0]))
                            {
                                // Existing codes are overwritten only when IsUpdate is exactly
                                // "Y"; any other value reports C005 and leaves the record
                                // unchanged.
                                if (IsUpdate == "Y")
                                {
                                    if (locationDA.UpdateLocation(db, trans, locationInfo, dataBaseID) > 0)
                                    {
                                        result += locationInfo.Loc + PublicMethod.GetInstance().GetGlobalMsgResource("C004", pubParasInfo.UserLanguage) + "<br/>";
                                    }
                                }
                                else
                                {
                                    result += locationInfo.Loc + PublicMethod.GetInstance().GetGlobalMsgResource("C005", pubParasInfo.UserLanguage) + "<br/>";
                                }
                            }
                            else
                            {
                                if (locationDA.InsertLocation(db, trans, locationInfo, dataBaseID[0]) > 0)
                                {
                                    // Codes of new locations go to sFailureMessage rather than to
                                    // result.
                                    sFailureMessage += locationInfo.Loc + ";";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (!string.IsNullOrEmpty(locationInfo.Loc))
                            {
                                // A write failure for one row is recorded with C006 and the
                                // exception text, and the loop moves on; rows written earlier stay
                                // in the transaction.
                                result += locationInfo.Loc + PublicMethod.GetInstance().GetGlobalMsgResource("C006", pubParasInfo.UserLanguage) + ex.Message + "<br/>";
                            }
                        }
                    }
                }
                //提交事务
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Only an exception outside the per-row handlers reaches here, and it undoes the
                // whole import.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                //关闭数据库连接
                conn.Close();
            }
            // After such a rollback, the messages already collected for earlier rows are still
            // returned.
            return result;
        }

    }
}
