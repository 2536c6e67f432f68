/*
 * Stores cycle count criteria and releases cycle counts: a criteria record is looked up or
 * created, then each matching cycle count request becomes one release row plus one tag row per
 * inventory record its ranges select. SetCycleCountCriteria and CycleCountRelease each open a
 * connection and a transaction, run a worker method inside it, and commit, or roll back and log on
 * an exception. SelectInventoryByCycleCountRequest calls GetCriteriaIDByCycleCountCriteria inside
 * the same transaction, so criteria, releases and tags commit together. Every worker reads
 * dataBaseID[0] as the warehouse login ID, so the instance must come from a constructor that
 * resolved it, and pubParasInfo supplies the user ID and language.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;

namespace WMS6.BLL
{
    public class CycleCountCriteriaBLL
    {
        /// <summary>
        /// Data access objects are static, so all instances share one of each, created once by the
        /// factory.
        /// </summary>
        private static readonly ICycleCountCriteriaDA CycleCountCriteriaDA = DataAccess.CreateCycleCountCriteriaDA();
        /// <summary>
        /// Filled from the warehouse name; element 0 is passed to every data access call as the
        /// login ID.
        /// </summary>
        private List<string> dataBaseID;

        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ICycleCountReleaseDA CycleCountReleaseDA = DataAccess.CreateCycleCountReleaseDA();
        private static readonly ICycleCountRequestDA CycleCountRequestDA = DataAccess.CreateCycleCountRequestDA();
        private static readonly ICycleCountTagDA CycleCountTagDA = DataAccess.CreateCycleCountTagDA();

        /// <summary>
        /// Stays null when a constructor takes an alert path, and the workers then fail when they
        /// read UserID or UserLanguage.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public CycleCountCriteriaBLL()
        {
        }

        /// <summary>
        /// An empty warehouse only raises alert C002, leaving dataBaseID and pubParasInfo null.
        /// </summary>
        public CycleCountCriteriaBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
                // Set even after alert C001, but it is a fresh object, so UserID and UserLanguage
                // hold whatever PubParasInfo defaults to.
                pubParasInfo = new PubParasInfo();
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Reads tempPubParasInfo.CurrentWH first, so a null argument throws before any alert; the
        /// alerts here use the caller's language.
        /// </summary>
        public CycleCountCriteriaBLL(PubParasInfo tempPubParasInfo)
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
                    // Replaces the object created on the line above and keeps the caller's
                    // instance, so later changes the caller makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 设置盘点标准
        /// </summary>
        /// <param name="cycleCountCriteriaInfo">盘点标准类</param>
        /// <returns>返回结果</returns>
        public string SetCycleCountCriteria(CycleCountCriteriaInfo cycleCountCriteriaInfo)
        {
            string stateMessage = string.Empty;
            string whLoginID = dataBaseID[0];
            DataBase comdb = new DataBase();
            DbConnection conn = comdb.connection;

            // The transaction spans the uniqueness check, number generation, insert and audit, so
            // a failure leaves no half-created criteria.
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                stateMessage = GetCriteriaIDByCycleCountCriteria(comdb, tran, cycleCountCriteriaInfo);
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                // stateMessage is assigned only after the worker returns, so an exception makes
                // this method return an empty string.
                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
            }
            finally
            {
                conn.Close();
            }
            return stateMessage;
        }


        /// <summary>
        /// 进行盘点释放
        /// </summary>
        /// <param name="cycleCountCriteriaInfo">盘点标准类</param>
        /// <returns>返回结果</returns>
        public string CycleCountRelease(CycleCountCriteriaInfo cycleCountCriteriaInfo)
        {
            string stateMessage = string.Empty;
            string whLoginID = dataBaseID[0];
            DataBase comdb = new DataBase();
            DbConnection conn = comdb.connection;

            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // All requests, releases and tags share this transaction; exceptions from tag
                // inserts are caught inside the worker and do not reach this rollback.
                stateMessage = SelectInventoryByCycleCountRequest(comdb, tran, cycleCountCriteriaInfo, whLoginID);
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
            }
            finally
            {
                conn.Close();
            }
            return stateMessage;
        }



        /// <summary>
        /// 选择库存通过库存盘点申请
        /// </summary>
        /// <param name="dataBase">数据库操作类</param>
        /// <param name="tran">数据库事务处理</param>
        /// <param name="cycleCountCriteriaInfo">库存盘点标准类</param>
        /// <param name="whLoginID">数据库登陆ID</param>
        /// <returns>返回结果</returns>
        public string SelectInventoryByCycleCountRequest(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID)
        {
            // Incremented before use, so the first tag number is 2, and the count runs across all
            // requests: requests with 3 and 2 inventory rows get tags 2–4 and 5–6.
            int intTag = 1;//init tag no
            string sTemp = string.Empty;
            // Only "Y", in any case, does any work; any other value returns an empty string, and a
            // null RequestOnly throws.
            if (cycleCountCriteriaInfo.RequestOnly.ToUpper() == "Y")
            {
                List<CycleCountRequestInfo> CycleCounts = CycleCountRequestDA.GetCycleCountRequestByCycleCountCriteria(dataBase,tran, cycleCountCriteriaInfo, whLoginID);
                if (CycleCounts != null && CycleCounts.Count > 0)
                {
                    List<string> where;
                    string ccCriteriaID;
                    string relaseID;
                    foreach (CycleCountRequestInfo cycleCountRequestInfo in CycleCounts)
                    {
                        where = new List<string>();
                        #region
                        // Each non-empty bound adds one inclusive range condition; single quotes
                        // are doubled so the value stays inside its SQL string literal.
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.OwnerIdStart))
                        { where.Add(" INV.OWNER_ID >= '" + cycleCountRequestInfo.OwnerIdStart.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.OwnerIdEnd))
                        { where.Add(" INV.OWNER_ID <= '" + cycleCountRequestInfo.OwnerIdEnd.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.SkuIdStart))
                        { where.Add(" INV.SKU_ID >= '" + cycleCountRequestInfo.SkuIdStart.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.SkuIdEnd))
                        { where.Add(" INV.SKU_ID <= '" + cycleCountRequestInfo.SkuIdEnd.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.LocStart))
                        { where.Add(" INV.LOC >= '" + cycleCountRequestInfo.LocStart.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.LocEnd))
                        { where.Add(" INV.LOC <= '" + cycleCountRequestInfo.LocEnd.Replace("'", "''") + "'"); }
                        // A level of zero counts as no bound, so a range starting at level 0 only
                        // adds the upper condition.
                        if (cycleCountRequestInfo.LocLevelStart != 0)
                        { where.Add(" L.LOC_LEVEL >= " + cycleCountRequestInfo.LocLevelStart); }
                        if (cycleCountRequestInfo.LocLevelEnd != 0)
                        { where.Add(" L.LOC_LEVEL <= " + cycleCountRequestInfo.LocLevelEnd); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.ZoneIdStart))
                        { where.Add(" L.ZONE_ID >= '" + cycleCountRequestInfo.ZoneIdStart.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.ZoneIdEnd))
                        { where.Add(" L.ZONE_ID <= '" + cycleCountRequestInfo.ZoneIdEnd.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.AreaIdStart))
                        { where.Add(" A.AREA_ID >= '" + cycleCountRequestInfo.AreaIdStart.Replace("'", "''") + "'"); }
                        if (!string.IsNullOrEmpty(cycleCountRequestInfo.AreaIdEnd))
                        { where.Add(" A.AREA_ID <= '" + cycleCountRequestInfo.AreaIdEnd.Replace("'", "''") + "'"); }
                        // These two conditions come from the criteria, not the request, and are
                        // added for every request; the quantity bound is strict, and ShowQty "N"
                        // keeps only rows with quantity above zero.
                        if (cycleCountCriteriaInfo.QtyLessThan > 0)
                        { where.Add("INV.QTY < " + cycleCountCriteriaInfo.QtyLessThan); }
                        if (cycleCountCriteriaInfo.ShowQty == "N")
                        { where.Add("INV.QTY > 0"); }

                        #endregion


                        // Reset per request so an ID from an earlier request is never reused for
                        // one that finds no inventory.
                        ccCriteriaID = string.Empty;
                        relaseID = string.Empty;

                        List<CycleCountInventoryInfo> Inventorys = CycleCountRequestDA.SelectInventoryByCycleRequest(dataBase, tran, where, pubParasInfo.UserID,whLoginID);
                        if (Inventorys != null && Inventorys.Count > 0)
                        {
                            // When the caller gives no criteria ID, the first request with
                            // inventory creates the criteria, which writes its new ID back onto
                            // cycleCountCriteriaInfo, so later requests take the else branch; when
                            // an existing match is found instead, the lookup repeats for each
                            // request.
                            if (string.IsNullOrEmpty(cycleCountCriteriaInfo.CcCriteriaID))
                            {
                                ccCriteriaID = GetCriteriaIDByCycleCountCriteria(dataBase, tran, cycleCountCriteriaInfo);
                            }
                            else
                            {
                                ccCriteriaID = cycleCountCriteriaInfo.CcCriteriaID;
                            }

                            #region
                            CycleCountReleaseInfo cycleCountReleaseInfo = new CycleCountReleaseInfo();
                            cycleCountReleaseInfo.CcCriteriaID = ccCriteriaID;
                            // Each request with inventory gets its own release number, appended
                            // with a trailing ";", so two releases yield "A;B;".
                            relaseID = commonMethod.GenNextNumStr(dataBase, tran, "CYCLE_COUNT_RELEASE", whLoginID);
                            sTemp = sTemp + relaseID + ";";
                            cycleCountReleaseInfo.ReleaseID = relaseID;
                            cycleCountReleaseInfo.ReleaseDate = DateTime.Now;
                            cycleCountReleaseInfo.CreatedBy = pubParasInfo.UserID;
                            cycleCountReleaseInfo.UpdatedBy = cycleCountReleaseInfo.CreatedBy;
                            cycleCountReleaseInfo.Status = CycleCountReleaseStatus.New;

                            CycleCountReleaseDA.InsertCycleCountRelease(dataBase, tran, cycleCountReleaseInfo, whLoginID);
                            #endregion
                            #region
                            // A failing tag insert is logged and swallowed, which stops the loop
                            // at that row while the release row and earlier tags stay in the
                            // transaction the caller commits.
                            try
                            {
                                for (int i = 0; Inventorys.Count > i; i++)
                                {
                                    CycleCountTagInfo cycleCountTagInfo = new CycleCountTagInfo();
                                    cycleCountTagInfo.RequestID = cycleCountRequestInfo.RequestID;
                                    intTag++;
                                    cycleCountTagInfo.TagNo = intTag;
                                    cycleCountTagInfo.OwnerID = Inventorys[i].OwnerID;
                                    cycleCountTagInfo.SkuID = Inventorys[i].SkuID;
                                    cycleCountTagInfo.Lot = Inventorys[i].Lot;
                                    cycleCountTagInfo.Loc = Inventorys[i].Loc;
                                    cycleCountTagInfo.LpnID = Inventorys[i].LpnID;
                                    cycleCountTagInfo.SysQty = Inventorys[i].Qty;
                                    // Tags take the request's status, while the release row is
                                    // always created as New.
                                    cycleCountTagInfo.Status = cycleCountRequestInfo.Status;
                                    cycleCountTagInfo.ReleaseID = relaseID;
                                    cycleCountTagInfo.StatusMsg = "";
                                    cycleCountTagInfo.CreatedBy = pubParasInfo.UserID;
                                    cycleCountTagInfo.CreatedDate = DateTime.Now;
                                    cycleCountTagInfo.UpdatedBy = cycleCountTagInfo.CreatedBy;
                                    cycleCountTagInfo.UpdatedDate = cycleCountTagInfo.CreatedDate;

                                    CycleCountTagDA.InsertCycleCountTag(dataBase, tran, cycleCountTagInfo, whLoginID);
                                }
                            }
                            catch (Exception ex)
                            {
                                CommonErrorHandler.ErrorHandler(ex, LogType.Database);
                            }
                            #endregion
                        }
                        else
                        {
                            // Overwrites sTemp, dropping release IDs collected from earlier
                            // requests; later requests that find inventory append their IDs after
                            // this message.
                            sTemp = PublicMethod.GetInstance().GetGlobalMsgResource("F2620_002",pubParasInfo.UserLanguage);
                        }
                    }
                }
                else
                {
                    // Reached when the request query returns null or no rows.
                    sTemp = PublicMethod.GetInstance().GetGlobalMsgResource("F2620_003",pubParasInfo.UserLanguage);//没有可创建盘点标签的盘点申请!
                }
            }
            return sTemp;
        }

        /// <summary>
        /// 根据盘点申请创建盘点标准
        /// </summary>
        /// <param name="dataBase">数据库操作类</param>
        /// <param name="tran">数据库事务处理</param>
        /// <param name="cycleCountCriteriaInfo">盘点标准类</param>
        /// <returns>返回结果</returns>
        public string GetCriteriaIDByCycleCountCriteria(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo)
        {
            // Reads the login ID from the field, so it fails with the same precondition as the
            // other workers even when called directly.
            string whLoginID = dataBaseID[0];
            string ccCriteriaID = string.Empty;
            // A null criteria returns an empty string without touching the database.
            if (cycleCountCriteriaInfo != null)
            {
                //验证客户相同的盘点标准是否存在,如果不存在则新建
                ccCriteriaID = CycleCountCriteriaDA.CheckCycleCountCriteriaUnique(dataBase, tran, cycleCountCriteriaInfo, whLoginID);

                // An empty result means no matching criteria exists, so a new ID is drawn from the
                // CYCLE_COUNT_CRITERIA sequence.
                if (string.IsNullOrEmpty(ccCriteriaID))
                {
                    ccCriteriaID = commonMethod.GenNextNumStr(dataBase, tran, "CYCLE_COUNT_CRITERIA", whLoginID);
                    // Writing the ID onto the caller's object is what lets the release loop skip
                    // this method on later requests.
                    cycleCountCriteriaInfo.CcCriteriaID = ccCriteriaID;
                    cycleCountCriteriaInfo.CreatedBy = pubParasInfo.UserID;
                    cycleCountCriteriaInfo.UpdatedBy = cycleCountCriteriaInfo.CreatedBy;
                    // The audit row is written only when the insert reports affected rows, with
                    // null as the old value since the record is new.
                    if (CycleCountCriteriaDA.InsertCycleCountCriteria(dataBase, tran, cycleCountCriteriaInfo, whLoginID) > 0)
                    {
                        //log
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        auditDataBLL.InsertAuditData<CycleCountCriteriaInfo>(dataBase, tran, null, cycleCountCriteriaInfo, AuditAction.Insert, pubParasInfo.UserID, "CYCLE_COUNT_CRITERIA", whLoginID);
                    }
                }
            }
            // Returns the existing ID, the new ID, or empty for null input; a generated ID is
            // returned even if the insert reported no rows.
            return ccCriteriaID;
        }

    }
}
