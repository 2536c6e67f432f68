/*
 * Manages physical inventory count requests: it lists and filters requests, loads one request with
 * its count tags, creates or edits a request, deletes requests, places holds on counted stock and
 * posts count differences back to inventory. Creating or editing a request rebuilds its tags from
 * the current inventory rows that fall inside the request's owner, SKU, location, level, zone and
 * area ranges. Each write method opens its own DataBase connection and transaction and passes both
 * to the data-access calls and helpers it uses, so their writes commit or roll back as one unit.
 * The warehouse key in dataBaseID[0] and the user settings in pubParasInfo come from the
 * constructor and are shared by the methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data;

namespace WMS6.BLL
{
    public class PhysicalRequestBLL
    {
        #region 成员变量
     
        /// <summary>
        /// Static data-access objects are created once by the DataAccess factory and shared by all
        /// instances of this class; the instance fields below carry the per-warehouse context.
        /// </summary>
        private static readonly IPhysicalRequestDA physicalRequestDA = DataAccess.CreatePhysicalRequestDA();
        private static readonly IPhysicalTagDA physicalTagDA = DataAccess.CreatePhysicalTagDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvTransDA invTranDA = DataAccess.CreateInvTransDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        /// <summary>
        /// Filled by GetDataBaseID from the warehouse name; only element 0 is read, as the
        /// warehouse key for each data-access call. It stays null when the warehouse name is empty
        /// or cannot be resolved, and the methods that index it need an instance whose constructor
        /// resolved it.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the warehouse resolves. Methods
        /// that read pubParasInfo.UserID for audit, hold or adjustment records need an instance
        /// built that way.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
    
        #endregion

        #region 构造方法

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so the query and write methods, which index
        /// dataBaseID, cannot run on an instance built this way.
        /// </summary>
        public PhysicalRequestBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse key but leaves pubParasInfo null. It raises alert C001 when the
        /// warehouse has no database mapping and C002 when no warehouse name is given.
        /// </summary>
        public PhysicalRequestBLL(string currentWH)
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
        /// Behaves like the warehouse-name constructor, but shows its alerts in the user's language
        /// and keeps the parameters for later audit and user fields.
        /// </summary>
        public PhysicalRequestBLL(PubParasInfo tempPubParasInfo)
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
                    this.pubParasInfo = new PubParasInfo();
                    // Stores a reference to the caller's object, not a copy, so later changes the
                    // caller makes to it are seen by this instance.
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region 方法     

        #region 相关查询
        /// <summary>
        /// 获取盘点记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllPhysicalRequest()
        {
            DataSet ds = physicalRequestDA.GetAllPhysicalRequest(dataBaseID[0],pubParasInfo);
            return ds;
        }

        /// <summary>
        /// Builds filter fragments that are the PR-qualified column name followed by the entity's
        /// string exactly as given, with no operator or quoting added here. For example, a Status
        /// value of "= 'New'" becomes " PR.STATUS = 'New'". Fields that are null or empty add no
        /// fragment.
        /// </summary>
        public DataSet GetPhysicalRequestDAByQueryEntity(PhysicalRequestQueryEntity RequestEntity)
        {
            List<string> sqlwhere = new List<string>();
            if (!string.IsNullOrEmpty(RequestEntity.PhysicalRequestID))
            {
                sqlwhere.Add(" PR.PHYSICAL_REQUEST_ID " + RequestEntity.PhysicalRequestID);
            }
            if (!string.IsNullOrEmpty(RequestEntity.Status))
            {
                sqlwhere.Add(" PR.STATUS " + RequestEntity.Status);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdStart))
            {
                sqlwhere.Add(" PR.OWNER_ID_START " + RequestEntity.OwnerIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                sqlwhere.Add(" PR.OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }

            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                sqlwhere.Add(" PR.OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdStart))
            {
                sqlwhere.Add(" PR.SKU_ID_START " + RequestEntity.SkuIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdEnd))
            {
                sqlwhere.Add(" PR.SKU_ID_END " + RequestEntity.SkuIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocStart))
            {
                sqlwhere.Add(" PR.LOC_START " + RequestEntity.LocStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocEnd))
            {
                sqlwhere.Add(" PR.LOC_END " + RequestEntity.LocEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelStart))
            {
                sqlwhere.Add(" PR.LOC_LEVEL_START " + RequestEntity.LocLevelStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelEnd))
            {
                sqlwhere.Add(" PR.LOC_LEVEL_END " + RequestEntity.LocLevelEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdStart))
            {
                sqlwhere.Add(" PR.ZONE_ID_START " + RequestEntity.ZoneIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdEnd))
            {
                sqlwhere.Add(" PR.ZONE_ID_END " + RequestEntity.ZoneIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdStart))
            {
                sqlwhere.Add(" PR.AREA_ID_START " + RequestEntity.AreaIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdEnd))
            {
                sqlwhere.Add(" PR.AREA_ID_END " + RequestEntity.AreaIdEnd);
            }
           
            // Both the fragment list and the entity go to the data layer, which builds and runs
            // the query and returns the DataSet unchanged.
            DataSet ds = physicalRequestDA.GetPhysicalRequestByQueryList(sqlwhere, RequestEntity,dataBaseID[0],pubParasInfo);
            return ds;

        }

        /// <summary>
        /// Same filter building as the PR-qualified query, but the column names are unqualified;
        /// the fragments go to the same GetPhysicalRequestByQueryList call.
        /// </summary>
        public DataSet GetPPCReviewByQueryEntity(PhysicalRequestQueryEntity RequestEntity)
        {
            List<string> lstSqlWhere = new List<string>();

            if (!string.IsNullOrEmpty(RequestEntity.PhysicalRequestID))
            {
                lstSqlWhere.Add(" PHYSICAL_REQUEST_ID " + RequestEntity.PhysicalRequestID);
            }
            if (!string.IsNullOrEmpty(RequestEntity.Status))
            {
                lstSqlWhere.Add(" STATUS " + RequestEntity.Status);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdStart))
            {
                lstSqlWhere.Add(" OWNER_ID_START " + RequestEntity.OwnerIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                lstSqlWhere.Add(" OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }

            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                lstSqlWhere.Add(" OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdStart))
            {
                lstSqlWhere.Add(" SKU_ID_START " + RequestEntity.SkuIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdEnd))
            {
                lstSqlWhere.Add(" SKU_ID_END " + RequestEntity.SkuIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocStart))
            {
                lstSqlWhere.Add(" LOC_START " + RequestEntity.LocStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocEnd))
            {
                lstSqlWhere.Add(" LOC_END " + RequestEntity.LocEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelStart))
            {
                lstSqlWhere.Add(" LOC_LEVEL_START " + RequestEntity.LocLevelStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelEnd))
            {
                lstSqlWhere.Add(" LOC_LEVEL_END " + RequestEntity.LocLevelEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdStart))
            {
                lstSqlWhere.Add(" ZONE_ID_START " + RequestEntity.ZoneIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdEnd))
            {
                lstSqlWhere.Add(" ZONE_ID_END " + RequestEntity.ZoneIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdStart))
            {
                lstSqlWhere.Add(" AREA_ID_START " + RequestEntity.AreaIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdEnd))
            {
                lstSqlWhere.Add(" AREA_ID_END " + RequestEntity.AreaIdEnd);
            }

            if (!string.IsNullOrEmpty(RequestEntity.Status))
            {
                lstSqlWhere.Add(" STATUS "+RequestEntity.Status);
            }
            DataSet ds = physicalRequestDA.GetPhysicalRequestByQueryList(lstSqlWhere, RequestEntity,dataBaseID[0],pubParasInfo);
            return ds;
        }
        #endregion

        #region 相关Get
        /// <summary>
        /// 根据id查询记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PhysicalRequestInfo GetPhysicalRequestInfoByID(string id)
        {
            string whLoginID = dataBaseID[0];
            // The header and its tags are read through separate calls. When no header is found the
            // method returns null and does not look up tags.
            PhysicalRequestInfo obj = physicalRequestDA.GetPhysicalRequestByID(id, dataBaseID[0],pubParasInfo);
            if (obj != null)
            {
                //更新盘点单明细
                obj.PhysicalTagInfos = physicalTagDA.GetPhysicalTagListByID(id, whLoginID,pubParasInfo);
            }
            return obj;
        }

        /// <summary>
        /// Loads a request for recount review, using the review tag list instead of the plain tag
        /// list.
        /// </summary>
        public PhysicalRequestInfo GetPCReviewInfoByID(string id)
        {
            string whLoginID = dataBaseID[0];
            PhysicalRequestInfo obj = physicalRequestDA.GetPhysicalRequestByID(id, dataBaseID[0],pubParasInfo);
            if (obj != null)
            {
                obj.PhysicalTagInfos = physicalTagDA.GetPTReviewListByID(id, whLoginID,pubParasInfo);
                if (obj.PhysicalTagInfos != null)
                {
                    // With setting PCSetReCountQtySameAsCountQty equal to "Y" (a case-sensitive
                    // match), recount quantities are pre-filled from the first count. For example,
                    // a tag in RCReleased status with CountQty 12 comes back with RecountQty 12.
                    // Tags in other statuses, or any other setting value, keep their loaded
                    // RecountQty. The change is made only on the returned objects and is not saved
                    // here.
                    SysSettingInfo setting = sysSettingDA.GetSysSettingByID("PCSetReCountQtySameAsCountQty", whLoginID, pubParasInfo);
                    if (setting != null)
                    {
                        if (setting.Value == "Y")
                        {//复盘数量=盘点数量
                            foreach (PhysicalTagInfo obj2 in obj.PhysicalTagInfos)
                            {
                                if (obj2.Status == PhysicalTagStatus.RCReleased || obj2.Status == PhysicalTagStatus.RecountPrinted)
                                {
                                    obj2.RecountQty = obj2.CountQty;
                                }
                            }

                        }
                    }
                }
            }
            return obj;
        }
        #endregion

        /// <summary>
        /// 新增记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertPhysicalRequest(PhysicalRequestInfo obj)
        {
            // Creates a request and its tags in one transaction. It returns the request ID when
            // the header insert reports affected rows, and an empty string when it reports none.
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction tran = connection.BeginTransaction();
            string id = string.Empty;
            try
            {
                // A request number is drawn from the PHYSICAL_REQUEST sequence only when the
                // caller left the ID empty; a caller-supplied ID is used as is. The number is
                // generated inside the same transaction.
                if (string.IsNullOrEmpty(obj.PhysicalRequestID))
                {
                    obj.PhysicalRequestID = commonMethod.GenNextNumStr(dataBase, tran, "PHYSICAL_REQUEST", whLoginID);
                }
                // The creator and timestamps must be set before tag generation, because
                // SelectInventoryByPhysicalRequest copies CreatedBy and CreatedDate onto each new
                // tag.
                obj.UpdatedBy = obj.CreatedBy;
                obj.CreatedDate = DateTime.Now;
                obj.UpdatedDate = DateTime.Now;
                if (physicalRequestDA.InsertPhysicalRequest(dataBase, tran, obj, whLoginID) > 0)
                {
                    id = obj.PhysicalRequestID;
                    //此处需要根据查询结果生成对应的盘点明细单
                    SelectInventoryByPhysicalRequest(dataBase, tran, obj, whLoginID);          
                    AuditDataBLL audit = new AuditDataBLL();
                    // The insert audit has no old value, and its row is written in the same
                    // transaction as the request.
                    audit.InsertAuditData<PhysicalRequestInfo>(dataBase, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "PHYSICAL_REQUEST", dataBaseID[0]);
                }
                // The commit also runs when the insert reported no rows; in that case nothing else
                // was written.
                tran.Commit();
            }
            catch (Exception exp)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
            }
            finally
            {
                connection.Close();
            }
            return id;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; for example A'B
        /// becomes A''B. Callers pass only values that already passed an IsNullOrEmpty check.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 根据条件从库存数据获取盘点纪录
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="prhsicalRequestInfo"></param>
        public void SelectInventoryByPhysicalRequest(DataBase database, System.Data.Common.DbTransaction tran, PhysicalRequestInfo prhsicalRequestInfo, string whLoginID)
        {
            // Regenerates the count tags of one request from current inventory inside the caller's
            // transaction; a null request does nothing.
            if (prhsicalRequestInfo != null)
            {
                //先清除之前数据
                physicalTagDA.DeletePhysicalTag(database, tran, new List<string>() { prhsicalRequestInfo.PhysicalRequestID }, whLoginID);
                // Each bound is inclusive, and start and end are added independently, so a
                // one-sided range works. Owner, SKU, location, zone and area bounds are string
                // comparisons on quoted literals; for example, a SkuIdEnd of "9" also admits "10",
                // because "10" sorts before "9" as text.
                List<string> sqlwhere = new List<string>();
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.OwnerIdStart))
                {
                    sqlwhere.Add(" INV.OWNER_ID >= '" + EscapeSqlValue(prhsicalRequestInfo.OwnerIdStart) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.OwnerIdEnd))
                {
                    sqlwhere.Add(" INV.OWNER_ID <= '" + EscapeSqlValue(prhsicalRequestInfo.OwnerIdEnd) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.SkuIdStart))
                {
                    sqlwhere.Add(" INV.SKU_ID >= '" + EscapeSqlValue(prhsicalRequestInfo.SkuIdStart) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.SkuIdEnd))
                {
                    sqlwhere.Add(" INV.SKU_ID <= '" + EscapeSqlValue(prhsicalRequestInfo.SkuIdEnd) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.LocStart))
                {
                    sqlwhere.Add(" INV.LOC >= '" + EscapeSqlValue(prhsicalRequestInfo.LocStart) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.LocEnd))
                {
                    sqlwhere.Add(" INV.LOC <= '" + EscapeSqlValue(prhsicalRequestInfo.LocEnd) + "'");
                }
                // A level bound of 0 means no bound. The level values are numbers and are appended
                // without quotes.
                if (prhsicalRequestInfo.LocLevelStart!= 0)
                {
                    sqlwhere.Add(" L.LOC_LEVEL >= " + prhsicalRequestInfo.LocLevelStart);
                }
                if (prhsicalRequestInfo.LocLevelEnd != 0)
                {
                    sqlwhere.Add(" L.LOC_LEVEL <= " + prhsicalRequestInfo.LocLevelEnd);
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.ZoneIdStart))
                {
                    sqlwhere.Add(" L.ZONE_ID >= '" + EscapeSqlValue(prhsicalRequestInfo.ZoneIdStart) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.ZoneIdEnd))
                {
                    sqlwhere.Add(" L.ZONE_ID <= '" + EscapeSqlValue(prhsicalRequestInfo.ZoneIdEnd) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.AreaIdStart))
                {
                    sqlwhere.Add(" A.AREA_ID >= '" + EscapeSqlValue(prhsicalRequestInfo.AreaIdStart) + "'");
                }
                if (!string.IsNullOrEmpty(prhsicalRequestInfo.AreaIdEnd))
                {
                    sqlwhere.Add(" A.AREA_ID <= '" + EscapeSqlValue(prhsicalRequestInfo.AreaIdEnd) + "'");
                }
                // Only the exact value "Y" restricts the selection to inventory with positive
                // quantity; any other value also includes rows with zero quantity.
                if (prhsicalRequestInfo.OnlyNonEmptyLoc == "Y")
                {
                    sqlwhere.Add("INV.QTY>0");
                }



                //根据条件得到盘点明细
                List<PhysicalCountInventory> lstpci = physicalRequestDA.SelectInventoryByPhysicalRequest(database, tran, sqlwhere,pubParasInfo.UserID,whLoginID);
                // When the selection is empty, no tags are written, and the old tags deleted above
                // stay deleted, leaving the request with no tags.
                if (lstpci.Count > 0)
                {
                    try
                    {
                        for (int i = 0; lstpci.Count > i; i++)
                        {
                            PhysicalTagInfo pti = new PhysicalTagInfo();
                            pti.PhysicalRequestID = prhsicalRequestInfo.PhysicalRequestID;
                            // Tags are numbered 1, 2, 3 in the order the data layer returned the
                            // rows. Because the old tags are deleted first, numbering restarts on
                            // each regeneration. This TagNo later becomes DocLineID on adjustment
                            // transactions.
                            pti.TagNo = i + 1;
                            // Each generated tag gets group 0 and team "A".
                            pti.GroupNo = 0;
                            pti.TeamNo = "A";
                            pti.OwnerID = lstpci[i].OwnerID;
                            pti.SkuID = lstpci[i].SkuID;
                            pti.Lot = lstpci[i].Lot;
                            pti.Loc = lstpci[i].Loc;
                            pti.LpnID = lstpci[i].LpnID;

                            // SysQty is the system quantity at the time the tags are generated,
                            // and it serves as the baseline for the count.
                            pti.SysQty = lstpci[i].Qty;
                            // Each tag starts in the same status as its request.
                            pti.Status = prhsicalRequestInfo.Status;
                            pti.StatusMsg = "";

                            //审计信息
                            pti.CreatedBy = prhsicalRequestInfo.CreatedBy;
                            // On insert these values come from the timestamps set just before the
                            // call; on update they are whatever the caller put on the request
                            // object.
                            pti.CreatedDate = prhsicalRequestInfo.CreatedDate;
                            pti.UpdatedBy = pti.CreatedBy;
                            pti.UpdatedDate = pti.CreatedDate;
                            // PakcID is the inventory row's pack field, spelled as declared in
                            // PhysicalCountInventory.
                            pti.PackID = lstpci[i].PakcID;
                            pti.UomID = lstpci[i].UomID;

                            physicalTagDA.InsertPhysicalTag(database, tran, pti, whLoginID);
                        }
                    }
                    catch (Exception exp)
                    {
                        CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
                    }
                }
            }
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdatePhysicalRequest(PhysicalRequestInfo obj)
        {
            // Updates a request and rebuilds its tags in one transaction. It returns the request
            // ID when the update reports affected rows, and an empty string otherwise.
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction tran = connection.BeginTransaction();
            string id = string.Empty;
            try
            {
                // The old header is read inside the transaction before the update, so the audit
                // record can hold both the before and after values.
                PhysicalRequestInfo OldRequestInfo = physicalRequestDA.GetPhysicalRequestByID(dataBase, tran, obj.PhysicalRequestID, dataBaseID[0], pubParasInfo);
                if (physicalRequestDA.UpdatePhysicalRequest(dataBase, tran, obj, whLoginID) > 0)
                {
                    id = obj.PhysicalRequestID;
                    //此处需要根据查询结果生成对应的盘点明细单
                    SelectInventoryByPhysicalRequest(dataBase, tran, obj, whLoginID);           
                    AuditDataBLL audit = new AuditDataBLL();
                    audit.InsertAuditData<PhysicalRequestInfo>(OldRequestInfo, obj, AuditAction.Update, pubParasInfo.UserID, "PHYSICAL_REQUEST", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception exp)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
            }
            finally
            {
                connection.Close();
            }
            return id;
        }     

        /// <summary> 
        /// 根据主键，删除一个或者多个记录
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeletePhysicalRequest(List<string> IDS)
        {
            //查询出需要删除的数据，用于插入审计表
            DataBase dataBase = new DataBase();
            // Deletes the given requests and their tags in one transaction and returns their IDs
            // joined by commas, or an empty string if no header row was deleted.
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction tran = connection.BeginTransaction();
            string id = string.Empty;
            try
            {
                List<PhysicalRequestInfo> lst = new List<PhysicalRequestInfo>();
                PhysicalRequestInfo ItemInfo = null;
                // Headers are read before anything is deleted, so lst[i] lines up with IDS[i] for
                // the audit loop. An unknown ID adds whatever the lookup returns for it.
                foreach (var s in IDS)
                {
                    ItemInfo = physicalRequestDA.GetPhysicalRequestByID(dataBase, tran, s, dataBaseID[0], pubParasInfo);
                    lst.Add(ItemInfo);
                }

                AuditDataBLL audit = new AuditDataBLL();
                // Tags are deleted before their request headers, in the same transaction.
                physicalTagDA.DeletePhysicalTag(dataBase, tran, IDS, dataBaseID[0]);
                if (physicalRequestDA.DeletePhysicalRequest(dataBase, tran, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        audit.InsertAuditData<PhysicalRequestInfo>(dataBase, tran, lst[i], null, AuditAction.Delete, pubParasInfo.UserID, "PHYSICAL_REQUEST", dataBaseID[0]);
                        id += IDS[i] + ",";
                    }
                    // Removes the trailing comma, so IDs A and B give "A,B".
                    id = id.Substring(0, id.Length - 1);
                }
                
                tran.Commit();
            }
            catch (Exception exp)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
            }
            finally
            {
                connection.Close();
            }
            return id;
        }

        /// <summary>
        /// Applies a hold setting to the exact lot, location and LPN of each tag on a request, in
        /// one transaction. It returns an empty string on success and a message when the request
        /// has no tags.
        /// </summary>
        public string InvHoldForPC(string id, string strType)
        {     
            string message = string.Empty;
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction tran = connection.BeginTransaction();
            try
            {
                //strType 为OK或者为HOLD
                List<PhysicalTagInfo> lstTag = physicalTagDA.GetPhysicalTagListByID(dataBase, tran, id, whLoginID, pubParasInfo);
                if (lstTag != null && lstTag.Count() > 0)
                {
                    // The hold logic gets the same parameters, so it works on the same warehouse
                    // and user, and it takes part in this method's transaction.
                    InvHoldBLL invHoldBll = new InvHoldBLL(pubParasInfo);
                    foreach (PhysicalTagInfo item in lstTag)
                    {
                        InvHoldInfo invHoldInfo = new InvHoldInfo();
                        invHoldInfo.Lot = item.Lot;
                        invHoldInfo.OwnerID = item.OwnerID;
                        invHoldInfo.HoldBy = pubParasInfo.UserID;
                        invHoldInfo.Loc = item.Loc;
                        invHoldInfo.SkuID = item.SkuID;
                        invHoldInfo.LpnID = item.LpnID;

                        invHoldInfo.HoldType = "LotLocLPN";
                        invHoldInfo.UpdatedBy = pubParasInfo.UserID;
                        // The match ignores case. "OK" sets IsHold to "Y" and "HOLD" sets it to
                        // "N". Any other value leaves IsHold unset, and strType is also passed on
                        // unchanged to InvHoldByLotLocLpn.
                        switch (strType.ToUpper())
                        {
                            case "OK":
                                invHoldInfo.IsHold = "Y";
                            break;
                            case "HOLD":
                                invHoldInfo.IsHold = "N";
                            break;
                        }
                        invHoldBll.InvHoldByLotLocLpn(dataBase, tran, invHoldInfo, strType);
                    }
                    tran.Commit();
                }
                else
                {
                    message = "未找到合适的数据源！";                    
                }
            }
            catch (Exception exp)
            {
                tran.Rollback();             
                CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
            }
            finally
            {
                connection.Close();
            }
            return message;
        }

        /// <summary>
        /// 盘点调账
        /// </summary>
        /// <param name="PhysicalRequestId"></param>
        /// <returns></returns>
        public string AdjustInventoryQtyForPc(string PhysicalRequestId)
        {
            // Posts count differences to inventory and closes the request, all in one transaction,
            // and returns an empty string on success. When the request has no tags, nothing is
            // changed or closed and a message is returned.
            string message = string.Empty;
            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction tran = connection.BeginTransaction();
            try
            {
                List<PhysicalTagInfo> lstTag = physicalTagDA.GetPhysicalTagListByID(dataBase, tran, PhysicalRequestId, whLoginID, pubParasInfo);
                // AdjustmentBLL is built without parameters; the warehouse key and user are passed
                // to it on each call instead.
                AdjustmentBLL adjBLL = new AdjustmentBLL();
                if (lstTag != null && lstTag.Count() > 0)
                {
                    foreach (PhysicalTagInfo item in lstTag)
                    {
                        //调整库存数量
                        if (item.AdjQty != 0)
                        {
                            adjBLL.AdjustInventoryQty(dataBase, tran, item.Lot, item.Loc, item.LpnID, item.SkuID, item.OwnerID, pubParasInfo.UserID, item.AdjQty, whLoginID);
                            //插入动态表
                            InsertPCAdjustmentTrans(dataBase, tran, item, whLoginID);
                        }
                    }
                    // The request and its tags are closed after all adjustments, in the same
                    // transaction. If any adjustment throws, the rollback leaves both statuses
                    // unchanged.
                    physicalRequestDA.UpdatePhysicalRequestStatus(dataBase, tran, PhysicalRequestId, PhysicalRequestStatus.Closed, whLoginID);
                    physicalTagDA.UpdatePhysicalTagStatus(dataBase, tran, PhysicalRequestId, PhysicalRequestStatus.Closed, whLoginID);
                    tran.Commit();
                }

                else
                {                   
                    message = "未找到合适的数据源！";                    
                }
            }
            catch (Exception exp)
            {
                tran.Rollback();       
                CommonErrorHandler.ErrorHandler(exp, LogType.Fatal);
            }
            finally
            {
                connection.Close();
            }
            return message;
        }

        /// <summary>
        /// Writes one Adjustment inventory transaction for a counted tag. From and to location and
        /// LPN are the same because the quantity changes in place. The transaction quantity is the
        /// signed AdjQty, and DocID and DocLineID point back to the request and tag number.
        /// CycleCountAdd is used as the source type whatever the sign of the quantity.
        /// </summary>
        private void InsertPCAdjustmentTrans(DataBase dataBase, System.Data.Common.DbTransaction tran, PhysicalTagInfo physicaltag, string whLoginID)
        {
            InvTransInfo trans = new InvTransInfo();
            // The transaction number is drawn from the INV_TRANS sequence inside the caller's
            // transaction, so it is generated only if the adjustment commits.
            trans.TransID = commonMethod.GenNextNumStr(dataBase, tran, "INV_TRANS", whLoginID);
            trans.CaseCnt = 0;
            trans.Cube = 0;
            trans.Descr = "";
            trans.GrossWgt = 0;
            trans.InnerPack = 0;
            trans.Lot = physicaltag.Lot;
            trans.NetWgt = 0;
            trans.OtherUnit1 = 0;
            trans.OtherUnit2 = 0;
            trans.OwnerID = physicaltag.OwnerID;
            trans.PackID = physicaltag.PackID;
            trans.Pallet = 0;
            trans.Qty = physicaltag.AdjQty;
            trans.ReceiptID = "";
            trans.ReceiptLineID = 0;
            trans.DocID = physicaltag.PhysicalRequestID;
            trans.DocLineID = physicaltag.TagNo;
            trans.SkuID = physicaltag.SkuID;
            trans.Status = TransStatus.OK;
            trans.TransType = TransType.Adjustment;
            trans.UomID = physicaltag.UomID;
            trans.SourceTransType = TransSourceType.CycleCountAdd;

            // ReceiptDate is the time of posting, while TransDate below is the tag's CountDate.
            trans.ReceiptDate = DateTime.Now;

            trans.FromLoc = physicaltag.Loc;
            trans.FromLpnID = physicaltag.LpnID;

            trans.ToLoc = physicaltag.Loc;
            trans.ToLpnID = physicaltag.LpnID;

            // The lot attribute record for the tag's lot must exist, because its attributes are
            // read without a null check. Attributes 01 to 10 are copied so the transaction carries
            // the lot's attributes at adjustment time.
            LotAttributeInfo lot = lotAttributeDA.GetLotAttributeByID(dataBase, tran, physicaltag.Lot, whLoginID);

            trans.LotAttr01 = lot.LotAttr01;
            trans.LotAttr02 = lot.LotAttr02;
            trans.LotAttr03 = lot.LotAttr03;
            trans.LotAttr04 = lot.LotAttr04;
            trans.LotAttr05 = lot.LotAttr05;
            trans.LotAttr06 = lot.LotAttr06;
            trans.LotAttr07 = lot.LotAttr07;
            trans.LotAttr08 = lot.LotAttr08;
            trans.LotAttr09 = lot.LotAttr09;
            trans.LotAttr10 = lot.LotAttr10;

            trans.CreatedBy = physicaltag.CreatedBy;
            trans.UpdatedBy = trans.CreatedBy;

            trans.TransDate = physicaltag.CountDate;

            // The unit price is copied only when an inventory lot record is found; otherwise the
            // transaction keeps the default UnitPrice of InvTransInfo.
            InvLotInfo invLot = invLotDA.GetInvLotByID(dataBase, tran, physicaltag.Lot, whLoginID);

            if (invLot != null)
            {
                trans.UnitPrice = invLot.UnitPrice;
            }

            invTranDA.InsertInvTrans(dataBase, tran, trans, whLoginID);
        }
        #endregion
    }
}
