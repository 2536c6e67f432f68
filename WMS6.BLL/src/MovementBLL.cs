/*
 * Business logic for movement orders, which move stock from one location and LPN to another inside
 * a warehouse. Each instance resolves the warehouse's database ID list in its constructor, and
 * every method passes the first entry to static data-access objects. A movement runs through
 * Insert/Update, then AllocateMovement (reserve stock and create MV tasks), then optionally
 * RevertAllocateMovement, then MovementConfirm (move the stock and complete the tasks), and
 * finally MovementClose (close it and generate billing records). Every write path opens its own
 * connection and transaction, commits at the end, and on an exception rolls back and hands the
 * error to CommonErrorHandler.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;
using DataAccess = WMS6.DALFactory.DataAccess;

#endregion

namespace WMS6.BLL
{
    /// <summary>
    ///     移库单 业务逻辑类MovementBLL 的摘要说明。
    /// </summary>
    public class MovementBLL
    {
        /// <summary>
        /// The data-access objects are static and readonly, so the factory builds them once and all
        /// MovementBLL instances share them; they hold no per-warehouse state, because every call
        /// takes the database ID as an argument.
        /// </summary>
        private static readonly IMovementDA movementDA = DataAccess.CreateMovementDA();
        private static readonly IMovementDetailDA movementDetailDA = DataAccess.CreateMovementDetailDA();
        private static readonly ICommonMethodDA commonMethod =DataAccess.CreateCommonMethod();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDa = DataAccess.CreateInvLotLocLpnDA();
        private static readonly ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
        private static readonly IManPowerResourceDA manpowerResourceDA = DataAccess.CreateManPowerResourceDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        private static readonly IInvSkuLocDA invSkuLocDA = DataAccess.CreateInvSkuLocDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();

        /// <summary>
        /// Each method below reads only element 0 of this list as the database identifier. The list
        /// stays null when the constructor got no warehouse or the lookup failed.
        /// </summary>
        private List<string> dataBaseID=null;//仓库组ID
        
        /// <summary>
        /// Supplies the user ID and language for alerts, audit rows, status updates and tasks. Only
        /// the PubParasInfo constructor sets it, so methods that read UserID need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so any method that indexes dataBaseID[0] cannot
        /// run on an instance built this way.
        /// </summary>
        public MovementBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse code to its database ID list. Alert C002 is raised for an empty
        /// code and C001 when the lookup returns null. pubParasInfo is not set here.
        /// </summary>
        public MovementBLL(string currentWH)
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
        /// Same lookup as the string constructor, but alerts use the caller's language, and the
        /// parameter object is kept only when the database ID lookup succeeds.
        /// </summary>
        public MovementBLL(PubParasInfo tempPubParasInfo)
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
                    // The new instance is replaced at once by the caller's object, so this BLL
                    // shares that reference rather than holding its own copy.
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        
        /// <summary>
        /// Returns every movement header in the current warehouse database, with no filtering
        /// applied here.
        /// </summary>
        public DataSet GetMovementAllInfo()
        {
            return movementDA.GetAllMovement(dataBaseID[0]);
        }

        /// <summary>
        /// Builds a list of WHERE fragments from the non-empty fields of the query entity and
        /// passes it to the data layer together with the entity, which may also carry paging or
        /// sorting. Empty fields add no condition.
        /// </summary>
        public DataSet GetInfoByQueryEntity(MovementQueryEntity movementQueryEntity)
        {
            var queryWherelist = new List<string>();

            if (!string.IsNullOrEmpty(movementQueryEntity.MovementID))
            {
                // The entity value is appended right after the column name and no operator is
                // added here, so any comparison it needs must already be part of the value.
                queryWherelist.Add(" MOVEMENT_ID " + movementQueryEntity.MovementID);
            }

            if (!string.IsNullOrEmpty(movementQueryEntity.MovementType))
            {
                queryWherelist.Add(" MOVEMENT_TYPE " + movementQueryEntity.MovementType);
            }            

            if (!string.IsNullOrEmpty(movementQueryEntity.ReasonCode))
            {
                queryWherelist.Add(" REASON_CODE " + movementQueryEntity.ReasonCode);
            }

            if (!string.IsNullOrEmpty(movementQueryEntity.MovementDate))
            {
                // The date condition arrives as a complete expression with an @MovementDate@
                // placeholder, and this swaps in the real column name; for example "@MovementDate@
                // >= x" becomes "MOVEMENT_DATE >= x".
                queryWherelist.Add(movementQueryEntity.MovementDate.Replace("@MovementDate@", "MOVEMENT_DATE"));
            }

            if (!string.IsNullOrEmpty(movementQueryEntity.Status))
            {
                queryWherelist.Add(" STATUS " + movementQueryEntity.Status);
            }
            
            var ds = movementDA.GetMovementByQueryList(queryWherelist, movementQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// Loads the header, then attaches its detail lines only when the header exists. An unknown
        /// ID returns null rather than an empty movement.
        /// </summary>
        public MovementInfo GetInfoByID(string id)
        {
            MovementInfo minfo = movementDA.GetMovementByID(id, dataBaseID[0]);
            if (minfo != null)        
            {
                minfo.MovementDetailInfos = movementDetailDA.GetMovementDetailByID(id, dataBaseID[0], this.pubParasInfo);
            }
            return minfo;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="movementInfo"></param>
        /// <returns></returns>
        public string Insert(MovementInfo movementInfo)
        {
            // The owner checks, number generation, header insert, manpower row and audit row all
            // share this one connection and transaction, so they commit or roll back together.
            string dataBase = dataBaseID[0];
            var dbBase = new DataBase();
            var conn = dbBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            var result = string.Empty;

            try
            {
                //检查货主是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(movementInfo.OwnerID, this.dataBaseID[0]))
                {
                    // In this code a false result from the check counts as "owner not found" and
                    // raises F4200_004. The permission check in the else branch runs only when
                    // this check passes.
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_004", this.pubParasInfo.UserLanguage, new List<string>() { movementInfo.OwnerID });
                }
                else
                {
                    //检查权限
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(this.pubParasInfo.UserID, movementInfo.OwnerID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_005", this.pubParasInfo.UserLanguage, new List<string>() { movementInfo.OwnerID });
                    }
                }

                // A movement number is generated from the MOVEMENT sequence only when the caller
                // left MovementID empty. It is generated inside the transaction, so a rollback
                // also covers the generation step.
                if (string.IsNullOrEmpty(movementInfo.MovementID))
                {
                    movementInfo.MovementID = commonMethod.GenNextNumStr(dbBase,trans,"MOVEMENT", dataBaseID[0]);
                }
                // On a new record the updater is the creator, and both timestamps get the current
                // local time.
                movementInfo.UpdatedBy = movementInfo.CreatedBy;
                movementInfo.CreatedDate = DateTime.Now;
                movementInfo.UpdatedDate = DateTime.Now;
                // The dependent rows are written only when the header insert reports at least one
                // affected row. Otherwise result stays empty, but the transaction still commits.
                if (movementDA.InsertMovement(dbBase,trans,movementInfo, dataBase) > 0)
                {
                    result = movementInfo.MovementID;
                    // ManPowerResourceInfo must be non-null here. Its OrderID is tied to the new
                    // movement number so the manpower row can be found again by Update and Delete.
                    movementInfo.ManPowerResourceInfo.OrderID = movementInfo.MovementID;
                    movementInfo.ManPowerResourceInfo.CreatedDate = DateTime.Now;
                    movementInfo.ManPowerResourceInfo.UpdatedDate = DateTime.Now;
                    ManPowerResourceInfo pInof = movementInfo.ManPowerResourceInfo;
                    manpowerResourceDA.InsertManPowerResource(dbBase,trans,pInof, dataBaseID[0]);
                    var auditDataBLL = new AuditDataBLL();
                    // The old value is null because this is an insert; the audit row records only
                    // the new movement.
                    auditDataBLL.InsertAuditData(dbBase,trans,null, movementInfo, AuditAction.Insert, this.pubParasInfo.UserID,
                                                 "MOVEMENT", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();

                CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
            }
            finally
            {
                conn.Close();
            }
            
            // Returns the movement number on success. Returns an empty string when the header
            // insert affected no rows or an exception was caught and logged.
            return result;
        }

        public string Update(MovementInfo movementInfo)
        {
            string dataBase = dataBaseID[0];
            var dbBase = new DataBase();
            var conn = dbBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            var result = string.Empty;
            try
            {
                // The current header is read inside the transaction before it is overwritten, so
                // the audit row can record old and new values.
                var oldInfo = movementDA.GetMovementByID(dbBase,trans,movementInfo.MovementID, dataBaseID[0]);

                //主表信息保存
                if (movementDA.UpdateMovement(dbBase,trans,movementInfo, dataBase) > 0)
                {
                    result = movementInfo.MovementID;
                    var mInfo = movementInfo.ManPowerResourceInfo;
                    //ManPower表数据保存
                    var isExits = manpowerResourceDA.CheckManPowerResourceUnique(mInfo.OrderID, mInfo.OrderType, dataBaseID[0]);
                    if (isExits)
                    {
                        mInfo.UpdatedDate = DateTime.Now;
                        manpowerResourceDA.UpdateManPowerResource(mInfo, dataBaseID[0]);
                    }
                    else
                    {
                        mInfo.OrderID = movementInfo.MovementID;
                        mInfo.CreatedDate = DateTime.Now;
                        mInfo.UpdatedDate = DateTime.Now;
                        manpowerResourceDA.InsertManPowerResource(mInfo, dataBaseID[0]);
                    }
                    var auditDataBLL = new AuditDataBLL();
                    // The audit row stores the header as it was read before the update together
                    // with the incoming values.
                    auditDataBLL.InsertAuditData(dbBase,trans,oldInfo, movementInfo, AuditAction.Update, this.pubParasInfo.UserID,
                                                 "MOVEMENT", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();

                CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
            }
            finally
            {
                conn.Close();
            }
            // Returns the movement number when the header update affected rows; otherwise returns
            // an empty string.
            return result;
        }

        /// <summary>
        /// Deletes several movements in one transaction, including their details, manpower rows and
        /// audit records, and returns the deleted IDs joined by commas.
        /// </summary>
        public string Delete(List<string> IDS)
        {
            var dbBase = new DataBase();
            var conn = dbBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            var operresut = string.Empty;

            try
            {
                //用于记录被删除的对象
                var paramsList = new List<MovementInfo>();
                MovementInfo movementInfo = null;
                // Every header is loaded before anything is deleted, so paramsList[i] lines up
                // with IDS[i] and keeps the old values that the delete audit rows need.
                foreach (var ID in IDS)
                {
                    movementInfo = movementDA.GetMovementByID(dbBase,trans,ID, dataBaseID[0]);
                    paramsList.Add(movementInfo);
                }
                var auditDataBLL = new AuditDataBLL();
                //删除移库单明细
                movementDetailDA.DeleteMovementDetail(dbBase,trans,IDS, dataBaseID[0]);
                //删除移库单主表
                if (movementDA.DeleteMovement(dbBase,trans,IDS, dataBaseID[0]) > 0)
                {
                    //删除ManpowerResource
                    var IDSlist = new List<string>();
                    // The manpower delete takes two parallel lists, so each movement ID is paired
                    // with the document type "MV" at the same index.
                    var DOCTypelist = new List<string>();
                    for (var i = 0; i < IDS.Count; i++)
                    {
                        DOCTypelist.Add("MV");
                        IDSlist.Add(IDS[i]);
                    }
                    manpowerResourceDA.DeleteManPowerResource(dbBase,trans,IDSlist, DOCTypelist, dataBaseID[0]);

                    for (var i = 0; i < IDS.Count; i++)
                    {
                        // Writes one audit row per requested ID, with the captured old record and
                        // a null new value.
                        auditDataBLL.InsertAuditData(dbBase,trans,paramsList[i], null, AuditAction.Delete,
                                                     this.pubParasInfo.UserID, "MOVEMENT", dataBaseID[0]);
                        operresut = operresut + IDS[i] + ",";
                    }
                    // Removes the trailing comma; for example IDS ["A","B"] builds "A,B," and
                    // returns "A,B". When the header delete affects no rows the result stays
                    // empty.
                    operresut = operresut.Substring(0, operresut.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                //删除过程中出现异常回滚整个事务
                trans.Rollback();
                //调用公共错误处理函数
                CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
            }
            finally
            {
                //关闭连接
                conn.Close();
            }
            return operresut;
        }

        /// <summary>
        /// 分配
        /// </summary>
        /// <param name="movementID"></param>
        /// <returns></returns>
        public string AllocateMovement(string movementID)
        {
            string operresut = string.Empty;

            // An empty movement ID skips all work and returns an empty string.
            if (!string.IsNullOrEmpty(movementID))
            {
                var userID = this.pubParasInfo.UserID;
                var dataBase = dataBaseID[0];

                var movementDTLList = movementDetailDA.GetMovementDetailByID(movementID, dataBase, this.pubParasInfo);

                // Details are read before the connection opens. If there are none, this throws an
                // exception saying no matching details were found to allocate, and nothing is
                // opened or changed.
                if (movementDTLList != null && movementDTLList.Count > 0)
                {
                    var dbBase = new DataBase();
                    var conn = dbBase.connection;
                    conn.Open();
                    var trans = conn.BeginTransaction();
                    try
                    {
                        for (int i = 0; i < movementDTLList.Count; i++)
                        {
                            InvLotInfo lotInfo = new InvLotInfo();
                            lotInfo.Lot = movementDTLList[i].Lot;
                            lotInfo.UpdatedBy = userID;
                            // With PickedQtyOnly only the picked quantity is changed, so a line of
                            // quantity 10 raises the lot's PickedQty by 10. The allocated weights
                            // are passed as zero.
                            lotInfo.PickedQty = movementDTLList[i].Qty;
                            lotInfo.AllocatedGrossWgt = 0;
                            lotInfo.AllocatedNetWgt = 0;
                            invLotDA.UpdateInvLot(dbBase, trans, lotInfo, InvLotUpdateType.PickedQtyOnly, dataBase);

                            InvLotLocLpnInfo invLLLinfo = new InvLotLocLpnInfo();
                            invLLLinfo.Lot = movementDTLList[i].Lot;
                            // The lot/location/LPN row is keyed by the line's source location and
                            // source LPN, which is where the stock is reserved.
                            invLLLinfo.Loc = movementDTLList[i].FromLoc;
                            invLLLinfo.LpnID = movementDTLList[i].FromLpnID;
                            invLLLinfo.PickedQty = movementDTLList[i].Qty;
                            invLLLinfo.UpdatedBy = userID;

                            invLotLocLpnDa.UpdateInvLotLocLpn(dbBase, trans, invLLLinfo, InvLotLocLpnUpdateType.PickedQtyOnly, dataBase);

                            InvSkuLocInfo invSLInfo = new InvSkuLocInfo();
                            invSLInfo.Loc = movementDTLList[i].FromLoc;
                            invSLInfo.SkuID = movementDTLList[i].SkuID;
                            invSLInfo.OwnerID = movementDTLList[i].OwnerID;
                            invSLInfo.UpdatedBy = userID;
                            invSLInfo.PickedQty = movementDTLList[i].Qty;

                            invSkuLocDA.UpdateInvSkuLoc(dbBase, trans, invSLInfo, InvSkuLocUpdateType.PickedQtyOnly, dataBase);

                            TaskDetailInfo taskInfo = new TaskDetailInfo();
                            // Each task takes a fresh TASK_DETAIL number. DocID and DocLineID
                            // point back to the movement line, which is how MovementConfirm finds
                            // the task later and how RevertAllocateMovement deletes it.
                            taskInfo.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL", dataBase);
                            taskInfo.TaskType = TaskType.MV;
                            taskInfo.OwnerID = movementDTLList[i].OwnerID;
                            taskInfo.SkuID = movementDTLList[i].SkuID;
                            taskInfo.Lot = movementDTLList[i].Lot;
                            taskInfo.UomID = movementDTLList[i].UomID;
                            taskInfo.Qty = movementDTLList[i].Qty;
                            taskInfo.FromLoc = movementDTLList[i].FromLoc;
                            taskInfo.LogicalFromLoc = movementDTLList[i].FromLoc;
                            taskInfo.FromLpnID = movementDTLList[i].FromLpnID;
                            taskInfo.ToLoc = movementDTLList[i].ToLoc;
                            taskInfo.LogicalToLoc = movementDTLList[i].ToLoc;
                            taskInfo.ToLpnID = movementDTLList[i].ToLpnID;
                            taskInfo.CaseID = "";
                            taskInfo.PickMethod = "";
                            // Tasks start Pending with priority five. The location-move fields are
                            // taken from the line, and the string fields not used for a movement
                            // are set to empty strings.
                            taskInfo.Status = TaskStatus.Pending;
                            taskInfo.StatusMsg = "";
                            taskInfo.Priority = TaskPriority.five;
                            taskInfo.SourcePriority = "";
                            taskInfo.HoldID = "";
                            taskInfo.UserID = "";
                            taskInfo.UserPosition = "";
                            taskInfo.UserIdOverride = "";
                            taskInfo.StartTime = DateTime.Now;
                            taskInfo.EndTime = DateTime.Now;
                            taskInfo.SourceType = "";
                            taskInfo.DocID = movementDTLList[i].MovementID;
                            taskInfo.DocLineID = movementDTLList[i].LineID;
                            taskInfo.PickDetailID = "";
                            taskInfo.OrderID = "";
                            taskInfo.OrderLineID = 0;
                            taskInfo.ListID = "";
                            taskInfo.WaveID = "";
                            taskInfo.ReasonID = "";
                            taskInfo.Message01 = "";
                            taskInfo.Message02 = "";
                            taskInfo.Message03 = "";
                            taskInfo.FinalToLoc = "";
                            taskInfo.FromTransID = "";
                            taskInfo.ToTransID = "";
                            taskInfo.CreatedBy = this.pubParasInfo.UserID;
                            taskInfo.UpdatedBy = this.pubParasInfo.UserID;
                            taskDetailDA.InsertTaskDetail(dbBase, trans, taskInfo, dataBase);
                        }

                        // Header and details become Allocated only after every line succeeded. Any
                        // failure rolls back all inventory changes and tasks together.
                        movementDA.UpdateMovementStatus(dbBase, trans, "Allocated", movementID, this.pubParasInfo.UserID, dataBase);
                        movementDetailDA.UpdateMovementDetailStatus(dbBase, trans, movementID, "Allocated", dataBase);
                    
                        trans.Commit();
                        // The movement ID is returned only after a successful commit; after a
                        // caught exception the result stays empty.
                        operresut = movementID;
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();

                        CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
                    }
                    finally
                    {
                        conn.Close();
                    }

                }
                else
                {
                    throw new Exception("未找到匹配的明细进行分配！");
                }
            }
            return operresut;
        }

        /// <summary>
        /// 撤销分配
        /// </summary>
        /// <param name="movementID"></param>
        /// <returns></returns>
        public string RevertAllocateMovement(string movementID)
        {
            string operresut = string.Empty;

            if (!string.IsNullOrEmpty(movementID))
            {
                string dataBase = dataBaseID[0];
                var userID = this.pubParasInfo.UserID;
                var movementDTLList = movementDetailDA.GetMovementDetailByID(movementID, dataBase, this.pubParasInfo);

                var dbBase = new DataBase();
                var conn = dbBase.connection;
                conn.Open();
                var trans = conn.BeginTransaction();

                try
                {
                    // Unlike allocation, having no details is not an error here: the inventory
                    // loop is skipped, but the tasks are still deleted and the status still reset.
                    if (movementDTLList != null && movementDTLList.Count > 0)
                    {
                        for (int i = 0; i < movementDTLList.Count; i++)
                        {
                            InvLotInfo lotInfo = new InvLotInfo();
                            lotInfo.Lot = movementDTLList[i].Lot;
                            lotInfo.UpdatedBy = userID;
                            // Negating the quantity reverses the allocation; a line of 10 that
                            // added 10 to PickedQty now adds -10, which returns it to its value
                            // before allocation.
                            lotInfo.PickedQty = movementDTLList[i].Qty * (-1);
                            lotInfo.AllocatedGrossWgt = 0;
                            lotInfo.AllocatedNetWgt = 0;
                            invLotDA.UpdateInvLot(dbBase, trans, lotInfo, InvLotUpdateType.PickedQtyOnly, dataBase);

                            InvLotLocLpnInfo invLLLinfo = new InvLotLocLpnInfo();
                            invLLLinfo.Lot = movementDTLList[i].Lot;
                            invLLLinfo.Loc = movementDTLList[i].FromLoc;
                            invLLLinfo.LpnID = movementDTLList[i].FromLpnID;
                            invLLLinfo.PickedQty = movementDTLList[i].Qty * (-1);
                            invLLLinfo.UpdatedBy = userID;

                            invLotLocLpnDa.UpdateInvLotLocLpn(dbBase, trans, invLLLinfo, InvLotLocLpnUpdateType.PickedQtyOnly, dataBase);

                            InvSkuLocInfo invSLInfo = new InvSkuLocInfo();
                            invSLInfo.Loc = movementDTLList[i].FromLoc;
                            invSLInfo.SkuID = movementDTLList[i].SkuID;
                            invSLInfo.OwnerID = movementDTLList[i].OwnerID;
                            invSLInfo.UpdatedBy = userID;
                            invSLInfo.PickedQty = movementDTLList[i].Qty * (-1);
                            
                            invSkuLocDA.UpdateInvSkuLoc(dbBase, trans, invSLInfo, InvSkuLocUpdateType.PickedQtyOnly, dataBase);
                        }

                    }

                    // Deletes every task with this document ID in one call, not task by task.
                    taskDetailDA.DeleteTaskDetailByDocID(dbBase, trans, movementID, dataBase);
                    movementDA.UpdateMovementStatus(dbBase, trans, "New", movementID, this.pubParasInfo.UserID, dataBase);
                    movementDetailDA.UpdateMovementDetailStatus(dbBase, trans, movementID, "New", dataBase);

                    trans.Commit();
                    operresut = movementID;
                }
                catch (Exception ex)
                {
                    //出现异常回滚整个事务
                    trans.Rollback();
                    //调用公共错误处理函数
                    CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
                }
                finally
                {
                    //关闭连接
                    conn.Close();
                }
            }
            return operresut;
        }

        /// <summary>
        /// 移库单确认
        /// </summary>
        /// <param name="movementID"></param>
        /// <returns></returns>
        public string MovementConfirm(string movementID)
        {
            var resultList = string.Empty;
            var dataBase = this.dataBaseID[0];

            var movementDTLList = movementDetailDA.GetMovementDetailByID(movementID, dataBase, this.pubParasInfo);

            // When the movement has no detail lines, no connection is opened and an empty string
            // is returned.
            if (movementDTLList != null && movementDTLList.Count > 0)
            {
                var dbBase = new DataBase();
                var conn = dbBase.connection;
                conn.Open();
                var trans = conn.BeginTransaction();

                try
                {
                    var inboundHelper = new InboundHelper();
                    // This inventory BLL receives the same PubParasInfo and is given the same
                    // dbBase and trans on each call, so the moves join this transaction.
                    var invLotbll = new InventoryMgtBLL(this.pubParasInfo);

                    for (var i = 0; i < movementDTLList.Count; i++)
                    {
                        // The source is looked up by lot, source location and source LPN, which is
                        // the same key AllocateMovement used for the reservation.
                        var invLLInfo = invLotLocLpnDa.GetInvLotLocLpnByID(dbBase, trans, movementDTLList[i].Lot,
                                                                                movementDTLList[i].FromLoc,
                                                                                movementDTLList[i].FromLpnID, dataBase);
                        if (invLLInfo == null)
                        {

                            // Alert F5050_015 is raised when no inventory row exists at the
                            // source, with the SKU, lot and source location as message arguments.
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_015", this.pubParasInfo.UserLanguage,
                                                                        new List<string>()
                                                                            {
                                                                                movementDTLList[i].SkuID,
                                                                                movementDTLList[i].Lot,
                                                                                movementDTLList[i].FromLoc
                                                                            });
                        }
                        else
                        {
                            // Alert F5050_016 is raised when the source quantity is lower than the
                            // line quantity; for example, 8 on hand against a line of 10.
                            if (invLLInfo.Qty < movementDTLList[i].Qty)
                            {
                                PublicMethod.GetInstance().ShowAlertMessage("F5050_016", this.pubParasInfo.UserLanguage,
                                                                            new List<string>()
                                                                                {
                                                                                    movementDTLList[i].SkuID,
                                                                                    movementDTLList[i].Lot,
                                                                                    movementDTLList[i].FromLoc
                                                                                });
                            }
                        }

                        // Alert F5050_001 is raised when the target location does not exist.
                        var exits = locationDA.CheckLocationIDUnique(dbBase, trans, movementDTLList[i].ToLoc, dataBase);
                        if (!exits)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_001", this.pubParasInfo.UserLanguage);
                        }

                        // Source and target use the same lot, owner and SKU. Only the location and
                        // LPN differ, so the move changes where the stock is, not what it is.
                        var invMovesInfo = new InvMovesInfo();
                        invMovesInfo.FromLoc = movementDTLList[i].FromLoc;
                        invMovesInfo.FromLot = movementDTLList[i].Lot;
                        invMovesInfo.FromLpn = movementDTLList[i].FromLpnID;
                        invMovesInfo.FromMoveQty = movementDTLList[i].Qty;
                        invMovesInfo.FromOwnerID = movementDTLList[i].OwnerID;
                        invMovesInfo.FromPackID = movementDTLList[i].PackID;
                        invMovesInfo.FromSkuID = movementDTLList[i].SkuID;
                        invMovesInfo.FromUomID = movementDTLList[i].UomID;
                        invMovesInfo.MoveQty = movementDTLList[i].Qty;
                        invMovesInfo.PackID = movementDTLList[i].PackID;
                        invMovesInfo.ToLoc = movementDTLList[i].ToLoc;
                        invMovesInfo.ToLot = movementDTLList[i].Lot;
                        invMovesInfo.ToLpn = movementDTLList[i].ToLpnID;
                        invMovesInfo.ToOwnerID = movementDTLList[i].OwnerID;
                        invMovesInfo.ToSkuID = movementDTLList[i].SkuID;
                        invMovesInfo.UomID = movementDTLList[i].UomID;
                        invMovesInfo.UpdatedBy = this.pubParasInfo.UserID;

                        // The lot/location/LPN, SKU/location, LPN and lot records are updated for
                        // the move, all with the OwnerTransfer move type.
                        invLotbll.UpdateInvLotLocLpn4Moves(dbBase, trans, invMovesInfo, InvMoveType.OwnerTransfer, dataBase);
                        invLotbll.UpdateInvSkuLoc4Moves(dbBase, trans, invMovesInfo, InvMoveType.OwnerTransfer, dataBase);
                        invLotbll.UpdateLpn4Moves(dbBase, trans, invMovesInfo, dataBase);
                        invLotbll.UpdateInvLot4Moves(dbBase, trans, invMovesInfo, InvMoveType.OwnerTransfer, dataBase);
                        
                        // Each move writes one inventory transaction with source type ConsoleMove.
                        // The returned ID links the task to this move.
                        var transID = invLotbll.InsertInvMovesTrans(dbBase,trans, invMovesInfo, TransSourceType.ConsoleMove,dataBase);

                        // Transaction IDs are joined with a trailing comma that is never removed;
                        // two lines return something like "X,Y,".
                        resultList = resultList + transID + ",";

                        // Finds the MV task created for this movement and line during allocation.
                        // A line with no task, as after a revert, still moves but updates no task.
                        var taskInfo = taskDetailDA.GetTaskDetailInfoByDocAndLineID(dbBase, trans,
                                                                                    movementDTLList[i].MovementID,
                                                                                    movementDTLList[i].LineID.ToString(),
                                                                                    TaskType.MV, dataBase,
                                                                                    this.pubParasInfo);
                        if (taskInfo != null)
                        {
                            taskInfo.UpdatedBy = this.pubParasInfo.UserID;
                            taskInfo.UpdatedDate = DateTime.Now;
                            // The task is marked Completed, with the real target location and the
                            // new transaction as its ToTransID.
                            taskInfo.FinalToLoc = movementDTLList[i].ToLoc;
                            taskInfo.FromTransID = "";
                            taskInfo.ToTransID = transID;
                            taskInfo.Status = TaskStatus.Completed;

                            taskDetailDA.UpdateTaskDetail(dbBase, trans, taskInfo, dataBase);
                        }
                    }

                    // The whole movement is marked Complete only after every line has moved. An
                    // exception on any line rolls back all moves, transactions and task updates.
                    movementDA.UpdateMovementStatus(dbBase, trans, "Complete", movementID, this.pubParasInfo.UserID, dataBase);
                    movementDetailDA.UpdateMovementDetailStatus(dbBase, trans, movementID, "Complete", dataBase);

                    trans.Commit();
                }
                catch (Exception ex)
                {
                    //出现异常回滚整个事务
                    trans.Rollback();
                    //调用公共错误处理函数
                    CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
                }
                finally
                {
                    //关闭连接
                    conn.Close();
                }
            }
            return resultList;
        }

        /// <summary>
        /// 关闭移库单
        /// </summary>
        /// <param name="movementID"></param>
        /// <returns></returns>
        public string MovementClose(List<string> movementID)
        {
            string result = string.Empty;
            //获取数据库标识
            var dataBase = dataBaseID[0];
            var billingOrderBLL = new BillingOrderBLL(pubParasInfo);
            var dic = new Dictionary<string, List<BillingCredenceInfo>>();
            var count = 0;
            // Billing data for every movement is collected before the transaction opens. A
            // duplicate ID makes Dictionary.Add throw here, before any status is changed.
            while (movementID.Count > count)
            {
                var list = billingOrderBLL.GetMovementBillingCredenceListInfo(movementID[count]);

                dic.Add(movementID[count], list);
                count++;
            }

            var dbBase = new DataBase();
            var conn = dbBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            try
            {
                // The counter is reset so the second pass walks the same IDs in the same order.
                count = 0;

                while (movementID.Count > count)
                {
                    // Sets the status to Closed through UpdateMovementStatus2, which differs from
                    // the UpdateMovementStatus used by the other state changes.
                    movementDA.UpdateMovementStatus2(dbBase, trans, "Closed", movementID[count], pubParasInfo.UserID, dataBaseID[0]);
                    // Every ID was added to the dictionary in the first pass, so this branch runs
                    // for each movement, including when its list is empty.
                    if (dic.ContainsKey(movementID[count]))
                    {
                        var value = new List<BillingCredenceInfo>();
                        // TryGetValue replaces the placeholder list with the one collected
                        // earlier. Billing records are then created inside the same transaction,
                        // so closing and billing commit or roll back together.
                        dic.TryGetValue(movementID[count], out value);
                        //生成计费凭证
                        billingOrderBLL.GenerateBillingCredenceByCloseOrder(dbBase, trans, movementID[count], "Movement", value);
                    }
                    result = result + movementID[count] + " ;";
                    count++;
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                //出现异常回滚整个事务
                trans.Rollback();
                //调用公共错误处理函数
                CommonErrorHandler.ErrorHandler(ex, LogType.DAL);
            }
            finally
            {
                //关闭连接
                conn.Close();
            }
            // After a caught exception, result can still hold IDs appended before the failure,
            // even though the rollback undid their status changes.
            return result;
        }   
    }
}
