/*
 * Provides the inventory business operations: criteria-based stock queries, LPN lookups with a
 * pick flag, stock moves between lot/location/LPN combinations, LPN splitting, history stock
 * backup, and building transfer detail lines from an imported DataSet. The constructors resolve
 * the warehouse code into dataBaseID, and the entry points pass dataBaseID[0] to the data-access
 * layer as the warehouse login ID. ExecuteInvMoves opens one connection and transaction and, for
 * each move, calls UpdateInvLotLocLpn4Moves, UpdateInvSkuLoc4Moves, UpdateLpn4Moves and
 * InsertInvMovesTrans in that order, so every change in the batch commits or rolls back together.
 * pubParasInfo supplies the user language for alerts and the user ID for audit fields.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data;
using WMS6.QueryEntity;
using System.Data.Common;
namespace WMS6.BLL
{
    ///***********************************
    /// Class:     InventoryMgtBLL
    /// Description: 库存管理模块:1.库存查询ASSearchW010  2.库存移动ASMoveW010 3.LPN拆分ASLPNSplitW010  4.备份历史库存ASBackUpW010
    ///***********************************
    public class InventoryMgtBLL
    {
        /// <summary>
        /// Data-access objects are static and readonly, so one instance of each, built by the
        /// DataAccess factory, is shared by every InventoryMgtBLL object and every thread that uses
        /// the class.
        /// </summary>
        private static readonly IInventoryMgtDA InventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();
        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvSkuLocDA invSkuLocDA = DataAccess.CreateInvSkuLocDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly IAnalyticsReportDA analyticsReportDA = DataAccess.CreateAnalyticsReportDA();
        private static readonly IInvBackUpDA invBackUpDA = DataAccess.CreateInvBackUpDA();
        private static readonly ITransferDA transferDA = DataAccess.CreateTransferDA();
        private static readonly ITransferDetailDA transferDetailDA = DataAccess.CreateTransferDetailDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();

        /// <summary>
        /// Holds the list returned by GetDataBaseID; only element [0] is read here. It stays null
        /// when the warehouse code is empty or does not resolve, and any method that then reads
        /// dataBaseID[0] fails with a NullReferenceException.
        /// </summary>
        private List<string> dataBaseID;//第一个为主库
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the warehouse resolves. The
        /// other constructors leave it null, so paths that read pubParasInfo.UserLanguage or
        /// pubParasInfo.UserID need an instance built that way.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null. Only the helpers that take database,
        /// transaction and whLoginID as arguments avoid dataBaseID, and their alert paths still
        /// read pubParasInfo.
        /// </summary>
        public InventoryMgtBLL()
        {
        }

        public InventoryMgtBLL(string currentWH)
        {
            // An empty or null code raises alert C002. A code that GetDataBaseID cannot map raises
            // C001. In both cases dataBaseID stays unset, and this constructor never sets
            // pubParasInfo.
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
        /// 接受公共参数的构造方法
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数</param>
        public InventoryMgtBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must be non-null because CurrentWH is read from it directly. Alerts
            // raised here use the caller's UserLanguage.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The fresh object is replaced at once by the caller's reference, so this
                    // instance shares the caller's PubParasInfo object, and later changes the
                    // caller makes to it are seen here.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }

        #region InventorySearch
        /// <summary>
        /// 根据InventoryQueryEntity查询库存信息        
        /// </summary>
        /// <param name="inventoryQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetInventoryByQueryEnetiy(InventoryQueryEntity inventoryQueryEntity)
        {
            #region 拼where条件
            InventoryQueryEntity model = inventoryQueryEntity;
            // Each non-empty filter adds one fragment: a column name followed directly by the
            // filter text. The filter text must therefore carry its own operator and operand; an
            // OwnerID of "= 'A'" gives " VI.OWNER_ID = 'A'". How the fragments are joined is
            // decided by the data-access call below.
            List<string> myWhere = new List<string>();

            if (!String.IsNullOrEmpty(model.OwnerID))
            {
                myWhere.Add(" VI.OWNER_ID " + model.OwnerID);
            }
            if (!String.IsNullOrEmpty(model.Sku))
            {
                myWhere.Add(" VI.SKU_ID " + model.Sku);
            }
            if (!String.IsNullOrEmpty(model.Descr))
            {
                myWhere.Add(" VI.DESCR " + model.Descr);
            }
            if (!String.IsNullOrEmpty(model.SkuClassID))
            {
                // SKU_CLASS_ID, QTY, the LOT_ATTRxx columns, EXTERNAL_LOT and VENDOR_ID are
                // emitted without the VI prefix that the first few columns carry.
                myWhere.Add(" SKU_CLASS_ID " + model.SkuClassID);
            }
            if (!String.IsNullOrEmpty(model.LotAttributeID))
            {
                myWhere.Add(" VI.LOT " + model.LotAttributeID);
            }
            if (!String.IsNullOrEmpty(model.Location))
            {
                myWhere.Add(" VI.LOC " + model.Location);
            }
            if (!String.IsNullOrEmpty(model.LPN))
            {
                myWhere.Add(" VI.LPN_ID " + model.LPN);
            }
            if (!String.IsNullOrEmpty(model.QTY))
            {
                myWhere.Add(" QTY " + model.QTY);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute1))
            {
                myWhere.Add(" LOT_ATTR01 " + model.LotAttribute1);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute2))
            {
                myWhere.Add(" LOT_ATTR02 " + model.LotAttribute2);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute3))
            {
                myWhere.Add(" LOT_ATTR03 " + model.LotAttribute3);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute4))
            {
                myWhere.Add(" LOT_ATTR04 " + model.LotAttribute4);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute5))
            {
                myWhere.Add(" LOT_ATTR05 " + model.LotAttribute5);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute6))
            {
                myWhere.Add(" LOT_ATTR06 " + model.LotAttribute6);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute7))
            {
                myWhere.Add(" LOT_ATTR07 " + model.LotAttribute7);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute8))
            {
                myWhere.Add(" LOT_ATTR08 " + model.LotAttribute8);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute9))
            {
                myWhere.Add(" LOT_ATTR09 " + model.LotAttribute9);
            }
            if (!String.IsNullOrEmpty(model.LotAttribute10))
            {
                myWhere.Add(" LOT_ATTR10 " + model.LotAttribute10);
            }
            if (!String.IsNullOrEmpty(model.ProductDate))
            {
                // Date filters are templates instead of suffixes. The placeholder token is
                // replaced by the column name, so the caller controls where the column appears;
                // "@ProductDate@ >= X" becomes " PRODUCE_DATE  >= X". Text without the token is
                // added unchanged.
                myWhere.Add(model.ProductDate.Replace("@ProductDate@", " PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(model.ExpiryDate))
            {
                myWhere.Add(model.ExpiryDate.Replace("@ExpiryDate@", " EXPIRY_DATE "));
            }
            if (!String.IsNullOrEmpty(model.ReceiptDate))
            {
                myWhere.Add(model.ReceiptDate.Replace("@ReceiptDate@", " RECEIPT_DATE "));
            }
            if (!String.IsNullOrEmpty(model.ExternalLot))
            {
                myWhere.Add(" EXTERNAL_LOT " + model.ExternalLot);
            }
            if (!String.IsNullOrEmpty(model.VendorID))
            {
                myWhere.Add(" VENDOR_ID " + model.VendorID);
            }
            #endregion

            // The model itself is passed alongside the fragments. pubParasInfo may be null here
            // when the instance was built from a plain warehouse code.
            DataSet ds = InventoryMgtDA.GetInventoryByQueryEnetiy(model, myWhere, dataBaseID[0], pubParasInfo);
            return ds;
        }


        /// <summary>
        /// 通过lpnID查询库存表中的lpn信息
        /// </summary>
        /// <param name="lpnID">LPN号</param>
        /// <returns>库存表中META</returns>
        public InventoryInfo GetInventoryInfoByLpnID(string lpnID)
        {
            string WHLoginID = dataBaseID[0];
            // The lookup runs outside any transaction. A null result is returned as is, without
            // the pick check.
            InventoryInfo inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(lpnID, WHLoginID);
            if (inventoryInfo != null)
            {
                //根据LPN号查询该LPN是否存在拣货,如果存在就return 'Y', 否则return 'N'
                List<PickDetailInfo> pickDetailList = pickDetailDA.GetPickDetailByLpnID(lpnID, WHLoginID, pubParasInfo);
                // IsLpnPick is "Y" when at least one pick detail row references this LPN. It is
                // "N" when the list is null or empty.
                if (pickDetailList != null && pickDetailList.Count > 0)
                {
                    inventoryInfo.IsLpnPick = "Y";
                }
                else
                {
                    inventoryInfo.IsLpnPick = "N";
                }
            }
            return inventoryInfo;
        }

        #endregion

        #region InventoryMove
        /// <summary>
        /// 库存移动处理 (库存转移,商品转换,补货移动)
        /// </summary>
        /// <param name="invMovesInfo">移动库存集合</param>
        /// <returns>返回库存移动产生的交易ID</returns>
        public string ExecuteInvMoves(List<InvMovesInfo> invMovesInfo)
        {
            // Collects each move's INV_TRANS ID followed by a comma, so two moves give "ID1,ID2,"
            // with a trailing comma. It stays empty when the list is null or empty.
            string retTransID = string.Empty;

            string whLoginID = dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            // One connection and one transaction cover the whole list, so a failure on any move
            // undoes the moves processed before it.
            conn.Open();
            DbTransaction tx = conn.BeginTransaction();
            try
            {
                if (invMovesInfo != null && invMovesInfo.Count > 0)
                {
                    //检查是否允许lpn重复标识
                    SysSettingInfo sysSettingInfo = sysSettingDA.GetSysSettingByID(database, tx, "LPNWhetherToallowDuplicate", whLoginID, pubParasInfo);

                    InboundHelper inbHelper = new InboundHelper();
                    for (int i = 0; i < invMovesInfo.Count; i++)
                    {
                        //检查目标LPN是否在系统里已经存在
                        if (sysSettingInfo != null)
                        {
                            if (sysSettingInfo.Value == "N")
                            {
                                // A true result from CheckLpnIDUnique means the target LPN ID is
                                // already present. The exception is caught below and rolls back
                                // the whole batch.
                                if (lpnDA.CheckLpnIDUnique(database, tx, invMovesInfo[i].ToLpn, whLoginID) == true)
                                {
                                    throw new Exception("LPN:" + invMovesInfo[i].ToLpn + " 已经存在,请重新输入!");
                                }
                            }
                        }

                        //判断目标库位是否存在
                        if (locationDA.CheckLocationIDUnique(database, tx, invMovesInfo[i].ToLoc, whLoginID) == false)
                        {
                            //目标库位不存在
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_001", pubParasInfo.UserLanguage);
                        }

                        //将库存的数量从包装转换为uomID(W)
                        //检查传入的包装信息与单位不为空
                        if (!string.IsNullOrEmpty(invMovesInfo[i].PackID)
                             && !string.IsNullOrEmpty(invMovesInfo[i].UomID))
                        {
                            // Both quantities are converted in place from the caller's UomID to
                            // the "W" unit of PackID, so the caller's list holds converted values
                            // after the call. When either PackID or UomID is empty, no conversion
                            // happens and the quantities are used as given.
                            invMovesInfo[i].MoveQty = inbHelper.ExchangeUom(database,
                                                                               tx,
                                                                               invMovesInfo[i].PackID,
                                                                               invMovesInfo[i].UomID,
                                                                               invMovesInfo[i].MoveQty,
                                                                               "W",
                                                                              whLoginID);
                            invMovesInfo[i].FromMoveQty = inbHelper.ExchangeUom(database,
                                                                               tx,
                                                                               invMovesInfo[i].PackID,
                                                                               invMovesInfo[i].UomID,
                                                                               invMovesInfo[i].FromMoveQty,
                                                                               "W",
                                                                              whLoginID);
                        }

                        //检查源可用数量是否足够
                        InvLotLocLpnInfo fromInvLotLocLpn = invLotLocLpnDA.GetInvLotLocLpnByID(database, tx, invMovesInfo[i].FromLot, invMovesInfo[i].FromLoc, invMovesInfo[i].FromLpn, whLoginID);
                        // Availability is Qty minus allocated, picked, expected, pick-in-process
                        // and pending-move-in quantities. With 100, 20, 10, 0, 5, 5 that gives 60,
                        // so a FromMoveQty of 70 reports the shortage. This precheck matters
                        // because the Move type used below makes UpdateInvLotLocLpn4Moves compare
                        // availability only against 0. A missing row skips the check.
                        if (fromInvLotLocLpn != null && (fromInvLotLocLpn.Qty - fromInvLotLocLpn.AllocatedQty - fromInvLotLocLpn.PickedQty - fromInvLotLocLpn.ExpectedQty
                            - fromInvLotLocLpn.PickinprocessQty - fromInvLotLocLpn.PendingMoveIn) < invMovesInfo[i].FromMoveQty)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_006", pubParasInfo.UserLanguage, new List<string> { invMovesInfo[i].FromLoc, invMovesInfo[i].FromLot, invMovesInfo[i].FromLpn });
                        }
                        InvSkuLocInfo fromInvSkuLoc = invSkuLocDA.GetInvSkuLocByID(database, tx, invMovesInfo[i].FromOwnerID, invMovesInfo[i].FromSkuID, invMovesInfo[i].FromLoc, whLoginID);
                        // The SKU/location level uses a narrower formula, Qty minus allocated and
                        // picked only; with 100, 20 and 10 a move of up to 70 passes.
                        if (fromInvSkuLoc != null && (fromInvSkuLoc.Qty - fromInvSkuLoc.AllocatedQty - fromInvSkuLoc.PickedQty) < invMovesInfo[i].FromMoveQty)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_009", pubParasInfo.UserLanguage, new List<string> { invMovesInfo[i].FromLoc, invMovesInfo[i].FromLot, invMovesInfo[i].FromLpn });
                        }

                        //INV_LOT_LOC_LPN更新
                        UpdateInvLotLocLpn4Moves(database, tx, invMovesInfo[i], InvMoveType.Move, whLoginID);

                        //INV_SKU_LOC更新
                        UpdateInvSkuLoc4Moves(database, tx, invMovesInfo[i], InvMoveType.Move, whLoginID);

                        //该次lpn更新
                        UpdateLpn4Moves(database, tx, invMovesInfo[i], whLoginID);

                        //sku异动记录 INV_TRANS
                        retTransID = retTransID + InsertInvMovesTrans(database, tx, invMovesInfo[i], TransSourceType.ConsoleMove, whLoginID) + ",";
                    }
                }
                // Commit runs only after every move has updated INV_LOT_LOC_LPN, INV_SKU_LOC and
                // LPN and written its INV_TRANS row. INV_LOT is not changed on this path.
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Any exception, including the duplicate-LPN throw above, rolls back every move in
                // the batch before the error is passed to CommonErrorHandler.
                tx.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.eWMSWebUnknow);
            }
            finally
            {
                // The connection is closed on success and on failure alike.
                conn.Close();
            }
            return retTransID;
        }

        /// <summary>
        /// 移动INV_LOT_LOC_LPN记录
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="invMovesInfo">库存移动实体</param>
        /// <param name="invMoveType">库存移动类型</param>
        public void UpdateInvLotLocLpn4Moves(DataBase database, DbTransaction tran, InvMovesInfo invMovesInfo, string invMoveType, string whLoginID)
        {
            #region 移动源INV_LOT_LOC_LPN处理 可用数量 = QTY - PICKED_QTY - ALLOCATED_QTY(PICKED_QTY插入PICK_DETAIL记录时修改(为PICK_DETAIL.QTY)，释放时修改, ALLOCATED_QTY分配时修改，释放时修改)
            // The placeholder object is replaced by the lookup. When no source row exists, the
            // method does nothing, and no target row is created either.
            InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
            invLotLocLpnInfo = invLotLocLpnDA.GetInvLotLocLpnByID(database, tran, invMovesInfo.FromLot, invMovesInfo.FromLoc, invMovesInfo.FromLpn, whLoginID);
            if (invLotLocLpnInfo != null)
            {
                #region 检查源库存是否已经被锁定(专用于库存转移)
                // Only Transfer moves check for locked stock. The else-if chain raises a single
                // alert for the first non-zero quantity, in the order allocated, picked, expected,
                // pick-in-process, pending move-in.
                if (invMoveType == InvMoveType.Transfer)
                {
                    if (invLotLocLpnInfo.AllocatedQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_002", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                    }
                    else if (invLotLocLpnInfo.PickedQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_003", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                    }
                    else if (invLotLocLpnInfo.ExpectedQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_004", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                    }
                    else if (invLotLocLpnInfo.PickinprocessQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_005", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                    }
                    else if (invLotLocLpnInfo.PendingMoveIn > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_017", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                    }
                }
                #endregion

                // Transfer requires availability to cover FromMoveQty. Every other type only
                // requires availability to be non-negative. With Qty 50 and AllocatedQty 60,
                // availability is -10 and the shortage alert is raised even for a Move.
                if ((invLotLocLpnInfo.Qty - invLotLocLpnInfo.AllocatedQty
                    - invLotLocLpnInfo.PickedQty - invLotLocLpnInfo.ExpectedQty - invLotLocLpnInfo.PickinprocessQty - invLotLocLpnInfo.PendingMoveIn) >= (invMoveType == InvMoveType.Transfer ? invMovesInfo.FromMoveQty : 0))//数量足够
                {
                    //源存储位之商品所有人比移库要少释放掉它已经拣货掉的数量
                    if (invMoveType == InvMoveType.OwnerTransfer)
                    {
                        // For OwnerTransfer, picked stock leaves with the move. With Qty 40 and
                        // PickedQty 10, moving 10 leaves Qty 30 and PickedQty 0.
                        invLotLocLpnInfo.PickedQty = invLotLocLpnInfo.PickedQty - invMovesInfo.FromMoveQty;
                    }
                    //如果是补货移动，释放掉alloteddqty中的数量
                    if (invMoveType == InvMoveType.Replenishment)
                    {
                        // For Replenishment, the moved quantity is released from allocation. With
                        // Qty 40 and AllocatedQty 15, moving 15 leaves Qty 25 and AllocatedQty 0,
                        // so availability stays at 25.
                        invLotLocLpnInfo.AllocatedQty = invLotLocLpnInfo.AllocatedQty - invMovesInfo.FromMoveQty;
                    }

                    //修改源可用库存
                    invLotLocLpnInfo.Qty = invLotLocLpnInfo.Qty - invMovesInfo.FromMoveQty;//源
                    // The source may also have changed PickedQty or AllocatedQty, and it is saved
                    // through the overload without an update type. The target below passes
                    // InvLotLocLpnUpdateType.Qty instead.
                    invLotLocLpnInfo.UpdatedBy = invMovesInfo.UpdatedBy;
                    invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo, whLoginID);

                    //目标INV_LOT_LOC_LPN处理
                    InvLotLocLpnInfo invLotLocLpnInfo1 = null;
                    // The target is keyed by ToLot, ToLoc and ToLpn. The source gives up
                    // FromMoveQty and the target gains MoveQty; these are separate fields and are
                    // not compared here.
                    invLotLocLpnInfo1 = invLotLocLpnDA.GetInvLotLocLpnByID(database, tran, invMovesInfo.ToLot, invMovesInfo.ToLoc, invMovesInfo.ToLpn, whLoginID);

                    // A returned object with an empty Loc counts as missing, and a new row is
                    // inserted.
                    if (invLotLocLpnInfo1 != null && !string.IsNullOrEmpty(invLotLocLpnInfo1.Loc))
                    {
                        invLotLocLpnInfo1.Qty = invLotLocLpnInfo1.Qty + invMovesInfo.MoveQty;//目标
                        invLotLocLpnInfo1.UpdatedBy = invMovesInfo.UpdatedBy;
                        invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo1, InvLotLocLpnUpdateType.Qty, whLoginID);
                    }
                    else
                    {
                        // A new target row takes owner and SKU from the To fields, status "OK",
                        // the current time as ArchiveDate, and the mover as both creator and
                        // updater.
                        invLotLocLpnInfo1 = new InvLotLocLpnInfo();
                        invLotLocLpnInfo1.Lot = invMovesInfo.ToLot;
                        invLotLocLpnInfo1.Loc = invMovesInfo.ToLoc;
                        invLotLocLpnInfo1.LpnID = invMovesInfo.ToLpn;
                        invLotLocLpnInfo1.OwnerID = invMovesInfo.ToOwnerID;
                        invLotLocLpnInfo1.SkuID = invMovesInfo.ToSkuID;
                        invLotLocLpnInfo1.Qty = invMovesInfo.MoveQty;
                        invLotLocLpnInfo1.Status = "OK";
                        invLotLocLpnInfo1.ArchiveDate = System.DateTime.Now;
                        invLotLocLpnInfo1.CreatedBy = invMovesInfo.UpdatedBy;
                        invLotLocLpnInfo1.UpdatedBy = invMovesInfo.UpdatedBy;

                        invLotLocLpnDA.InsertInvLotLocLpn(database, tran, invLotLocLpnInfo1, whLoginID);
                    }
                }
                else//源数量不够
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5050_006", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                }
            }
            #endregion
        }

        /// <summary>
        /// 移动INV_SKU_LOC记录
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="invMovesInfo">库存移动实体</param>
        /// <param name="invMoveType">库存移动类型</param>
        public void UpdateInvSkuLoc4Moves(DataBase database, DbTransaction tran, InvMovesInfo invMovesInfo, string invMoveType, string whLoginID)
        {
            #region 移动源INV_SKU_LOC处理 可用数量 = QTY - PICKED_QTY - ALLOCATED_QTY(PICKED_QTY插入PICK_DETAIL记录时修改(为PICK_DETAIL.QTY)，释放时修改, ALLOCATED_QTY分配时修改，释放时修改)
            // When no INV_SKU_LOC row exists for the source owner, SKU and location, the method
            // does nothing and no target row is created.
            InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
            invSkuLocInfo = invSkuLocDA.GetInvSkuLocByID(database, tran, invMovesInfo.FromOwnerID, invMovesInfo.FromSkuID, invMovesInfo.FromLoc, whLoginID);
            if (invSkuLocInfo != null)
            {
                #region 检查源库存是否已经被锁定(专用于库存转移)

                // The Transfer lock check here covers only allocated and then picked quantity. Its
                // alerts name the record's Loc and SkuID, while the shortage alert below names the
                // move's location, lot and LPN.
                if (invMoveType == InvMoveType.Transfer)
                {
                    if (invSkuLocInfo.AllocatedQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_007", pubParasInfo.UserLanguage, new List<string> { invSkuLocInfo.Loc, invSkuLocInfo.SkuID });
                    }
                    else if (invSkuLocInfo.PickedQty > 0)
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5050_008", pubParasInfo.UserLanguage, new List<string> { invSkuLocInfo.Loc, invSkuLocInfo.SkuID });
                    }
                }
                #endregion

                // Same threshold rule as the lot/location/LPN helper, over Qty minus allocated and
                // picked. With Qty 30, Allocated 10 and Picked 5, a Transfer of 15 passes and a
                // Transfer of 16 is short.
                if ((invSkuLocInfo.Qty - invSkuLocInfo.AllocatedQty - invSkuLocInfo.PickedQty) >= (invMoveType == InvMoveType.Transfer ? invMovesInfo.FromMoveQty : 0))//数量足够
                {
                    //源存储位之商品所有人比移库要少释放掉它已经拣货掉的数量
                    if (invMoveType == InvMoveType.OwnerTransfer)
                    {
                        invSkuLocInfo.PickedQty = invSkuLocInfo.PickedQty - invMovesInfo.FromMoveQty;
                    }
                    //如果是补货移动，释放掉alloteddqty中的数量
                    if (invMoveType == InvMoveType.Replenishment)
                    {
                        invSkuLocInfo.AllocatedQty = invSkuLocInfo.AllocatedQty - invMovesInfo.FromMoveQty;
                    }

                    invSkuLocInfo.Qty = invSkuLocInfo.Qty - invMovesInfo.FromMoveQty;
                    invSkuLocInfo.UpdatedBy = invMovesInfo.UpdatedBy;
                    invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo, whLoginID);

                    //源+目标的处理
                    InvSkuLocInfo invSkuLocInfo1 = new InvSkuLocInfo();
                    // INV_SKU_LOC has no lot or LPN in its key, so all lots and LPNs of one owner
                    // and SKU at a location add into this single target row.
                    invSkuLocInfo1 = invSkuLocDA.GetInvSkuLocByID(database, tran, invMovesInfo.ToOwnerID, invMovesInfo.ToSkuID, invMovesInfo.ToLoc, whLoginID);

                    // As in the other move helpers, a row without a Loc counts as missing.
                    if (invSkuLocInfo1 != null && !string.IsNullOrEmpty(invSkuLocInfo1.Loc))
                    {
                        invSkuLocInfo1.Qty = invSkuLocInfo1.Qty + invMovesInfo.MoveQty;//目标
                        invSkuLocInfo1.UpdatedBy = invMovesInfo.UpdatedBy;
                        invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo1, InvSkuLocUpdateType.Qty, whLoginID);
                    }
                    else
                    {
                        //目标
                        invSkuLocInfo1 = new InvSkuLocInfo();
                        // A new row starts with MoveQty, empty ReplenishmentPriority and
                        // LocationType, and the mover as creator and updater.
                        invSkuLocInfo1.OwnerID = invMovesInfo.ToOwnerID;
                        invSkuLocInfo1.SkuID = invMovesInfo.ToSkuID;
                        invSkuLocInfo1.Loc = invMovesInfo.ToLoc;
                        invSkuLocInfo1.Qty = invMovesInfo.MoveQty;
                        invSkuLocInfo1.ReplenishmentPriority = "";
                        invSkuLocInfo1.LocationType = "";
                        invSkuLocInfo1.CreatedBy = invMovesInfo.UpdatedBy;
                        invSkuLocInfo1.UpdatedBy = invMovesInfo.UpdatedBy;

                        invSkuLocDA.InsertInvSkuLoc(database, tran, invSkuLocInfo1, whLoginID);
                    }
                }
                else//源数量不够
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5050_009", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                }
            }
            #endregion
        }

        /// <summary>
        /// 移动INV_SKU_LOC的ExceptedQty记录
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="ownerID">商品所有人</param>
        /// <param name="skuID">SKU</param>
        /// <param name="locID">库位</param>
        /// <param name="exceptQty">移动数量</param>
        /// <param name="updatedBy">操作人</param>
        public void UpdateInvSkuLocExceptedQty(DataBase database, DbTransaction tran, string ownerID, string skuID, string locID, decimal exceptQty, string updatedBy, string whLoginID)
        {
            //目标INV_SKU_LOC处理
            InvSkuLocInfo invSkuLocInfo = null;
            // Adds exceptQty to ExpectedQty when the owner/SKU/location row exists; any non-null
            // result counts as existing here. A negative exceptQty lowers it, so 5 plus -5 gives
            // 0.
            invSkuLocInfo = invSkuLocDA.GetInvSkuLocByID(database, tran, ownerID, skuID, locID, whLoginID);

            if (invSkuLocInfo != null)
            {
                invSkuLocInfo.ExpectedQty = invSkuLocInfo.ExpectedQty + exceptQty;
                invSkuLocInfo.UpdatedBy = updatedBy;
                // Saved with the ExpectedQty update type, so this call is aimed at that column
                // rather than Qty.
                invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo, InvSkuLocUpdateType.ExpectedQty, whLoginID);
            }
            else
            {
                if (invSkuLocInfo == null)
                    invSkuLocInfo = new InvSkuLocInfo();
                // A new row holds Qty 0 and ExpectedQty equal to exceptQty. A negative value would
                // be stored as is.
                invSkuLocInfo.OwnerID = ownerID;
                invSkuLocInfo.SkuID = skuID;
                invSkuLocInfo.Loc = locID;
                invSkuLocInfo.Qty = 0;
                invSkuLocInfo.ExpectedQty = exceptQty;
                invSkuLocInfo.ReplenishmentPriority = "";
                invSkuLocInfo.LocationType = "";
                invSkuLocInfo.CreatedBy = updatedBy;
                invSkuLocInfo.UpdatedBy = updatedBy;

                invSkuLocDA.InsertInvSkuLoc(database, tran, invSkuLocInfo, whLoginID);
            }
        }
        /// <summary>
        /// 修改INV_LOT_LOC_LPN的PendingMoveNumber
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="lotID">批号</param>
        /// <param name="locID">库位ID</param>
        /// <param name="lpnID">LPN</param>
        /// <param name="pendingQty">移动数量</param>
        /// <param name="updatedBy">操作人</param>
        public void UpdateInvLotLocLpnPendingQty(DataBase database, DbTransaction tran, string lotID, string locID, string lpnID, decimal pendingQty, string updatedBy, string whLoginID)
        {
            //目标INV_LOT_LOC_LPN处理
            InvLotLocLpnInfo invLotLocLpnInfo = null;
            // Adds pendingQty to PendingMoveIn only when the lot/location/LPN row exists; no row
            // is inserted otherwise. Since PendingMoveIn is subtracted in the availability checks
            // of ExecuteInvMoves and UpdateInvLotLocLpn4Moves, raising it from 0 to 8 on a row of
            // 20 cuts movable stock to 12.
            invLotLocLpnInfo = invLotLocLpnDA.GetInvLotLocLpnByID(database, tran, lotID, locID, lpnID, whLoginID);

            if (invLotLocLpnInfo != null)
            {
                invLotLocLpnInfo.PendingMoveIn = invLotLocLpnInfo.PendingMoveIn + pendingQty;
                invLotLocLpnInfo.UpdatedBy = updatedBy;
                invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo, InvLotLocLpnUpdateType.PendingMoveIn, whLoginID);
            }
        }

        /// <summary>
        /// 移动LPN记录
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="invMovesInfo">库存移动实体</param>
        public void UpdateLpn4Moves(DataBase database, DbTransaction tran, InvMovesInfo invMovesInfo, string whLoginID)
        {
            #region LPN源
            LpnInfo lpnInfo = new LpnInfo();
            // When the source LPN is not found, nothing is written at the LPN level, and no target
            // LPN is created.
            lpnInfo = lpnDA.GetLpnByID(database, tran, invMovesInfo.FromLpn, whLoginID);
            if (lpnInfo != null)
            {
                // The LPN check ignores allocation and picking and only needs the LPN Qty to cover
                // FromMoveQty. Moving 12 from an LPN of 12 leaves the record at 0.
                if (lpnInfo.Qty >= invMovesInfo.FromMoveQty)//数量足够
                {
                    lpnInfo.Qty = lpnInfo.Qty - invMovesInfo.FromMoveQty;//源
                    lpnInfo.UpdatedBy = invMovesInfo.UpdatedBy;
                    lpnDA.UpdateLpn(database, tran, lpnInfo, whLoginID);

                    //LPN目标
                    LpnInfo lpnInfo1 = new LpnInfo();
                    lpnInfo1 = lpnDA.GetLpnByID(database, tran, invMovesInfo.ToLpn, whLoginID);

                    // An existing target needs a non-empty LpnID; otherwise a new LPN record is
                    // built.
                    if (lpnInfo1 != null && !string.IsNullOrEmpty(lpnInfo1.LpnID))
                    {
                        lpnInfo1.Qty = lpnInfo1.Qty + invMovesInfo.MoveQty;//目标
                        lpnInfo1.UpdatedBy = invMovesInfo.UpdatedBy;
                        lpnDA.UpdateLpn(database, tran, lpnInfo1, LpnUpdateType.Qty, whLoginID);
                    }
                    else
                    {
                        if (lpnInfo1 == null)
                            lpnInfo1 = new LpnInfo();

                        // An empty ToLpn gets a new ID from the "LPN" number sequence inside the
                        // same transaction.
                        if (!string.IsNullOrEmpty(invMovesInfo.ToLpn))
                            lpnInfo1.LpnID = invMovesInfo.ToLpn;
                        else
                            lpnInfo1.LpnID = commonMethod.GenNextNumStr(database, tran, "LPN", whLoginID);
                        lpnInfo1.Qty = invMovesInfo.MoveQty;
                        lpnInfo1.Status = "OK";
                        lpnInfo1.PackID= invMovesInfo.PackID;
                        lpnInfo1.Ipskey = "";
                        lpnInfo1.CreatedBy = invMovesInfo.UpdatedBy;
                        lpnInfo1.UpdatedBy = invMovesInfo.UpdatedBy;

                        // The new LPN takes IsActive, DocID and DocType from the source LPN,
                        // PackID from the move, and an empty Ipskey.
                        lpnInfo1.IsActive = lpnInfo.IsActive;
                        lpnInfo1.DocID = lpnInfo.DocID;
                        lpnInfo1.DocType = lpnInfo.DocType;

                        lpnDA.InsertLpn(database, tran, lpnInfo1, whLoginID);
                    }
                }
                else//源数量不够
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F5050_010", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                }
            }
            #endregion
        }
        /// <summary>
        /// 移动INV_LOT记录
        /// </summary>
        /// <param name="database">数据库</param>
        /// <param name="tran">事务</param>
        /// <param name="invMovesInfo">库存移动实体</param>
        /// <param name="invMoveType">库存移动类型</param>
        public void UpdateInvLot4Moves(DataBase database, DbTransaction tran, InvMovesInfo invMovesInfo, string invMoveType, string whLoginID)
        {
            InvLotInfo invLotInfo = new InvLotInfo();
            invLotInfo = invLotDA.GetInvLotByID(database, tran, invMovesInfo.FromLot, whLoginID);
            // Works at lot level only, keyed by FromLot and ToLot. A lot row without a Lot value
            // counts as missing, and then nothing happens.
            if (invLotInfo != null && !string.IsNullOrEmpty(invLotInfo.Lot))
            {
                if (invMoveType == InvMoveType.Transfer)
                {
                    // Lot availability subtracts preallocated, allocated, picked and on-hold
                    // quantities. With 100, 10, 20, 5 and 15 it is 50, so a Transfer of 60 raises
                    // alerts. The preallocated alert is a separate if and can come before one of
                    // the allocated, picked or on-hold alerts.
                    if (invLotInfo.Qty - invLotInfo.PreallocatedQty - invLotInfo.AllocatedQty - invLotInfo.PickedQty - invLotInfo.OnholdQty < invMovesInfo.FromMoveQty)
                    {
                        if (invLotInfo.PreallocatedQty > 0)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_011", pubParasInfo.UserLanguage, new List<string> { invLotInfo.Lot });
                        }
                        if (invLotInfo.AllocatedQty > 0)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_012", pubParasInfo.UserLanguage, new List<string> { invLotInfo.Lot });
                        }
                        else if (invLotInfo.PickedQty > 0)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_013", pubParasInfo.UserLanguage, new List<string> { invLotInfo.Lot });
                        }
                        else if (invLotInfo.OnholdQty > 0)
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5050_014", pubParasInfo.UserLanguage, new List<string> { invLotInfo.Lot });
                        }
                    }
                }

                // This check compares against 0 for every move type, Transfer included. The
                // Transfer quantity comparison is only the block above.
                if (invLotInfo.Qty - invLotInfo.PreallocatedQty - invLotInfo.AllocatedQty - invLotInfo.PickedQty - invLotInfo.OnholdQty >= 0)
                {
                    //源存储位之商品所有人比移库要少释放掉它已经拣货掉的数量
                    if (invMoveType == InvMoveType.OwnerTransfer)
                    {
                        // OwnerTransfer and Replenishment adjust PickedQty and AllocatedQty the
                        // same way as the lot/location/LPN helper before Qty is reduced.
                        invLotInfo.PickedQty = invLotInfo.PickedQty - invMovesInfo.FromMoveQty;
                    }
                    //如果是补货移动，释放掉AllocatedQty中的数量
                    if (invMoveType == InvMoveType.Replenishment)
                    {
                        invLotInfo.AllocatedQty = invLotInfo.AllocatedQty - invMovesInfo.FromMoveQty;
                    }
                    //修改源可用库存
                    invLotInfo.Qty = invLotInfo.Qty - invMovesInfo.FromMoveQty;
                    invLotInfo.UpdatedBy = invMovesInfo.UpdatedBy;
                    invLotDA.UpdateInvLot(database, tran, invLotInfo, whLoginID);


                    InvLotInfo invLotInfo1 = new InvLotInfo();
                    // An existing target lot only gains MoveQty through the Qty update type.
                    invLotInfo1 = invLotDA.GetInvLotByID(database, tran, invMovesInfo.ToLot, whLoginID);
                    if (invLotInfo1 != null && !string.IsNullOrEmpty(invLotInfo1.Lot))
                    {
                        invLotInfo1.Qty = invLotInfo1.Qty + invMovesInfo.MoveQty;//目标
                        invLotInfo1.UpdatedBy = invMovesInfo.UpdatedBy;
                        invLotDA.UpdateInvLot(database, tran, invLotInfo1, InvLotUpdateType.Qty, whLoginID);
                    }
                    else
                    {
                        // For a new target lot, the source lot is read again, and its price, pack
                        // counts, cube, weights and other units are copied, with status "OK" and
                        // the current time as ArchiveDate.
                        InvLotInfo sourceInvLotInfo = invLotDA.GetInvLotByID(database, tran, invMovesInfo.FromLot, whLoginID);

                        invLotInfo1 = new InvLotInfo();
                        invLotInfo1.Lot = invMovesInfo.ToLot;
                        invLotInfo1.OwnerID = invMovesInfo.ToOwnerID;
                        invLotInfo1.SkuID = invMovesInfo.ToSkuID;
                        invLotInfo1.Qty = invMovesInfo.MoveQty;
                        invLotInfo1.UnitPrice = sourceInvLotInfo.UnitPrice;
                        invLotInfo1.CaseCnt = sourceInvLotInfo.CaseCnt;
                        invLotInfo1.InnerPack = sourceInvLotInfo.InnerPack;
                        invLotInfo1.Pallet = sourceInvLotInfo.Pallet;
                        invLotInfo1.Cube = sourceInvLotInfo.Cube;
                        invLotInfo1.GrossWgt = sourceInvLotInfo.GrossWgt;
                        invLotInfo1.NetWgt = sourceInvLotInfo.NetWgt;
                        invLotInfo1.OtherUnit1 = sourceInvLotInfo.OtherUnit1;
                        invLotInfo1.OtherUnit2 = sourceInvLotInfo.OtherUnit2;
                        invLotInfo1.Status = "OK";
                        invLotInfo1.CreatedBy = invMovesInfo.UpdatedBy;
                        invLotInfo1.UpdatedBy = invMovesInfo.UpdatedBy;
                        invLotInfo1.ArchiveDate = System.DateTime.Now;

                        invLotDA.InsertInvLot(database, tran, invLotInfo1, whLoginID);
                    }
                }
                else
                {
                    //对不起数量不够！
                    PublicMethod.GetInstance().ShowAlertMessage("F5050_010", pubParasInfo.UserLanguage, new List<string> { invMovesInfo.FromLoc, invMovesInfo.FromLot, invMovesInfo.FromLpn });
                }
            }
        }

        /// <summary>
        /// 移动INV_TRANS记录
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="invMovesInfo">库存移动实体</param>
        /// <param name="sourceTransType">来源类型</param>
        /// <returns>返回交易记录号</returns>
        public string InsertInvMovesTrans(DataBase database, DbTransaction tran, InvMovesInfo invMovesInfo, string sourceTransType, string whLoginID)
        {
            InvTransInfo invTransInfo = new InvTransInfo();
            // TransID comes from the "INV_TRANS" number sequence within the caller's transaction,
            // and it is this method's return value.
            invTransInfo.TransID = commonMethod.GenNextNumStr(database, tran, "INV_TRANS", whLoginID);
            invTransInfo.TransType = TransType.Movement;
            // Owner, SKU and lot are taken from the target side, so the record describes the stock
            // as it ends up.
            invTransInfo.OwnerID = invMovesInfo.ToOwnerID;
            invTransInfo.SkuID = invMovesInfo.ToSkuID;
            invTransInfo.Lot = invMovesInfo.ToLot;

            invTransInfo.FromLoc = invMovesInfo.FromLoc;
            invTransInfo.FromLpnID = invMovesInfo.FromLpn;
            invTransInfo.ToLoc = invMovesInfo.ToLoc;
            invTransInfo.ToLpnID = invMovesInfo.ToLpn;
            invTransInfo.DocID = invMovesInfo.DocID;
            invTransInfo.DocLineID = invMovesInfo.DocLineID;
            invTransInfo.SourceTransType = sourceTransType;
            invTransInfo.Status = TransStatus.OK;

            // Lot attributes and dates are copied from the target lot's LotAttribute row. When
            // that row is missing they are left unset, and UnitPrice likewise depends on an
            // INV_LOT row for ToLot.
            LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(database, tran, invMovesInfo.ToLot, whLoginID);
            if (lotAttributeInfo != null)
            {
                invTransInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                invTransInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
                invTransInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
                invTransInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
                invTransInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                invTransInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
                invTransInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
                invTransInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
                invTransInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
                invTransInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
                invTransInfo.ProduceDate = lotAttributeInfo.ProduceDate;
                invTransInfo.ExpiryDate = lotAttributeInfo.ExpiryDate;
                invTransInfo.ReceiptDate = lotAttributeInfo.ReceiptDate;
                invTransInfo.ExternalLot = lotAttributeInfo.ExternalLot;
                invTransInfo.VendorID = lotAttributeInfo.VendorID;
            }
            InvLotInfo invLotInfo = invLotDA.GetInvLotByID(database, tran, invMovesInfo.ToLot, whLoginID);
            if (invLotInfo != null)
            {
                invTransInfo.UnitPrice = invLotInfo.UnitPrice;
            }

            // Qty records MoveQty, which ExecuteInvMoves has already converted when a pack and
            // unit were given. The case, pallet, cube and weight fields are written as 0.
            invTransInfo.Qty = invMovesInfo.MoveQty;
            invTransInfo.CaseCnt = 0;
            invTransInfo.InnerPack = 0;
            invTransInfo.Pallet = 0;
            invTransInfo.Cube = 0;
            invTransInfo.GrossWgt = 0;
            invTransInfo.NetWgt = 0;
            invTransInfo.OtherUnit1 = 0;
            invTransInfo.OtherUnit2 = 0;
            invTransInfo.PackID = invMovesInfo.PackID;//确实不为空
            invTransInfo.UomID = invMovesInfo.UomID;//确实不为空
            // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. A quantity
            // beyond the Int32 range throws OverflowException and rolls back the caller's
            // transaction.
            invTransInfo.UomCalc = Convert.ToInt32(invMovesInfo.MoveQty);
            invTransInfo.UomQty = invMovesInfo.MoveQty;

            // An unset MoveDate equals default(DateTime), and the current time is used instead.
            if (invMovesInfo.MoveDate != default(DateTime))
            {
                invTransInfo.TransDate = invMovesInfo.MoveDate;//函数传进来的默认值会是0
            }
            else
            {
                invTransInfo.TransDate = System.DateTime.Now;
            }

            invTransInfo.CreatedBy = invMovesInfo.UpdatedBy;
            invTransInfo.UpdatedBy = invMovesInfo.UpdatedBy;
            invTransDA.InsertInvTrans(database, tran, invTransInfo, whLoginID);

            return invTransInfo.TransID;
        }
        #endregion


        #region LPN拆分
        /// <summary>
        /// LPN分拆
        /// </summary>
        /// <param name="NewLpnInfo"></param>
        /// <param name="inventoryInfo"></param>
        /// <param name="strLpnID"></param>
        /// <param name="SplitType"></param>
        /// <returns></returns>
        public string LpnSplit(List<LpnInfo> NewLpnInfo, InventoryInfo inventoryInfo, string strLpnID, string SplitType)
        {
            string dealResult = string.Empty;
            LPNGenerate lpnObj = new LPNGenerate();

            // SplitType is upper-cased, so "veldeza" also matches, and a null SplitType throws.
            // The other cases do not throw; they return a fixed error message, so callers must
            // inspect the returned string.
            switch (SplitType.ToUpper())
            {
                case "VELDEZA":
                    // The split itself is delegated to LPNGenerate along with pubParasInfo and the
                    // main database ID.
                    dealResult = lpnObj.VeldeZaLpnSplit(NewLpnInfo, inventoryInfo, strLpnID, pubParasInfo, dataBaseID[0]);
                    break;
                default:
                    dealResult = "未找到与拆分类型匹配的lpn方法,请核对！";
                    break;

            }
            return dealResult;
        }
        #endregion


        #region HistoryStock
        /// <summary>
        /// 录入日期获取最新盘点单，且备份沽存
        /// </summary>
        /// <param name="sInvDate">备份日期</param>
        /// <returns>备份结果</returns>
        public string InsertInvBackup(String sInvDate)
        {
            string result = string.Empty;
            string whLoginID = dataBaseID[0];
            HistoryStockRptQueryEntity queryEntity = new HistoryStockRptQueryEntity();
            queryEntity.INV_DATE = sInvDate;
            List<string> lstParam = new List<string>();
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            // The delete and the re-insert share one transaction. If the insert fails, the
            // rollback keeps the earlier backup for that date.
            conn.Open();
            DbTransaction tx = conn.BeginTransaction();
            try
            {
                // An existing backup for the date is removed first, so running twice for the same
                // date leaves one backup instead of two.
                InvBackUpInfo invBackUpInfo = invBackUpDA.GetInvBackUpByID(database, tx, sInvDate, whLoginID);
                if (invBackUpInfo != null)
                {
                    invBackUpDA.DeleteInvBackUp(database, tx, sInvDate, whLoginID);
                }
                // The parameter list is passed empty, and the date travels in
                // queryEntity.INV_DATE. The DA return value becomes the result text; result stays
                // empty when the delete or insert throws.
                result = analyticsReportDA.InsertBackupHistoryStock(database, tx, lstParam, queryEntity, whLoginID, pubParasInfo).ToString();
                tx.Commit();
            }
            catch (Exception ex)
            {
                tx.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.eWMSWebUnknow);
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        #endregion



        #region 供其他同事模块使用方法

        #region 出库作业
        /// <summary>
        /// 出库，调拔作业导入TransferByDataSet
        /// </summary>
        /// <param name="ds">导入的excel数据</param>
        /// <param name="projectID">项目ID</param>
        /// <param name="transferID">调拨单号</param>
        public string ImportTransferByDataSet(DataSet ds, string projectID, string transferID)
        {

            // transferID is returned on every path, whether lines were written, the import was
            // skipped, or it failed and rolled back.
            string retResult = transferID;
            // Runs only when projectID equals "ST" ignoring case and the first table has rows.
            // Otherwise nothing is read or written.
            if (string.Compare("ST", projectID, true) == 0 && ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataBase database = new DataBase();
                DbConnection conn = database.connection;
                conn.Open();
                DbTransaction tx = conn.BeginTransaction();
                try
                {
                    //判断订单号明细是否存在
                    List<TransferDetailInfo> transferDetailLst = transferDetailDA.GetTransferDetailListByID(database, tx, transferID, dataBaseID[0]);
                    if (transferDetailLst != null && transferDetailLst.Count > 0)
                    {
                        throw new Exception(string.Format("Error:{0}已存在明细行向.", transferID));
                    }
                    DataTable dt = ds.Tables[0];
                    List<TransferDetailInfo> transDetailList = new List<TransferDetailInfo>();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //拿excel中的值
                        string fromOwnerID = dt.Rows[i]["FROM_OWNER_ID"].ToString().Trim();//商品所有人
                        string fromSkuID = dt.Rows[i]["FROM_SKU_ID"].ToString().Trim();//SKUID
                        string fromLoc = dt.Rows[i]["FROM_LOC"].ToString().Trim();//源库位
                        // A blank FROM_QTY counts as 0. A non-numeric value makes Decimal.Parse
                        // throw, and a missing column makes the DataRow indexer throw; either
                        // rolls back the whole import.
                        decimal fromQty = dt.Rows[i]["FROM_QTY"].ToString().Trim() == "" ? 0 : Decimal.Parse(dt.Rows[i]["FROM_QTY"].ToString().Trim());

                        string transLotAttr08 = dt.Rows[i]["TO_LOT_ATTR08"].ToString().Trim();//目标批属性08
                        string toLoc = dt.Rows[i]["TO_LOC"].ToString().Trim();//目标库位

                        // Stock is searched at FROM_LOC for this owner and SKU with a fixed
                        // LotAttr08 value, so only rows carrying that value are candidates.
                        LotAttributeInfo lotattr = new LotAttributeInfo();
                        lotattr.OwnerID = fromOwnerID;
                        lotattr.SkuID = fromSkuID;
                        lotattr.LotAttr08 = "未拆";


                        //通过SKUID查询SKU库文档
                        SkuInfo skuInfo = skuDA.GetSkuByID(fromOwnerID, fromSkuID, dataBaseID[0]);
                        // SKU and pack are read without the transaction. When the SKU is not
                        // found, skuInfo is null and reading PackID throws, rolling back the
                        // import.
                        PackInfo packInfo = packDA.GetPackByID(skuInfo.PackID, dataBaseID[0]);
                        // The rows are consumed in the order the DA returns them, and that order
                        // decides which lots and LPNs supply the quantity.
                        List<InventoryInfo> invList = InventoryMgtDA.GetInventoryInfoByLotAttribute(database, tx, lotattr, fromLoc, "", "", dataBaseID[0]);

                        // Rows are taken greedily until FROM_QTY is reached. For FROM_QTY 100 and
                        // rows of 60, 30 and 50, the third pass gives sumQty 140 and overshoot 40,
                        // so the lines carry 60, 30 and 10. When total stock falls short, every
                        // row is taken in full and the loop ends without an error.
                        decimal sumQty = 0m;
                        for (int j = 0; j < invList.Count; j++)
                        {
                            ReceiptLotInfo transRreceiptLot = new ReceiptLotInfo();
                            //最终插入的批属性
                            transRreceiptLot.LotAttr01 = invList[j].LotAttr01;
                            transRreceiptLot.LotAttr02 = invList[j].LotAttr02;
                            transRreceiptLot.LotAttr03 = invList[j].LotAttr03;
                            transRreceiptLot.LotAttr04 = invList[j].LotAttr04;
                            transRreceiptLot.LotAttr05 = invList[j].LotAttr05;
                            transRreceiptLot.LotAttr06 = invList[j].LotAttr06;
                            transRreceiptLot.LotAttr07 = invList[j].LotAttr07;
                            // The target lot keeps every attribute of the source row except
                            // LotAttr08, which comes from the sheet's TO_LOT_ATTR08.
                            transRreceiptLot.LotAttr08 = transLotAttr08;
                            transRreceiptLot.LotAttr09 = invList[j].LotAttr09;
                            transRreceiptLot.LotAttr10 = invList[j].LotAttr10;
                            transRreceiptLot.ProduceDate = invList[j].ProduceDate;
                            transRreceiptLot.ExpiryDate = invList[j].ExpiryDate;
                            transRreceiptLot.ReceiptDate = invList[j].ReceiptDate;
                            transRreceiptLot.ExternalLot = invList[j].ExternalLot;
                            transRreceiptLot.VendorID = invList[j].VendorID;

                            sumQty = sumQty + invList[j].AvailableQty;
                            TransferDetailInfo transInfo = new TransferDetailInfo();
                            if (sumQty < fromQty)
                            {
                                transInfo.FromOwnerID = invList[j].OwnerID;
                                transInfo.FromSkuID = invList[j].SkuID;
                                transInfo.FromSkuDescr = invList[j].SkuDescr;
                                transInfo.FromLoc = invList[j].Loc;
                                transInfo.FromLot = invList[j].Lot;
                                transInfo.FromLpnID = invList[j].LpnID;
                                transInfo.FromQty = invList[j].AvailableQty;
                                transInfo.FromPackID = skuInfo.PackID;
                                transInfo.FromUomID = packInfo.PackUom1;

                                transInfo.ToOwnerID = invList[j].OwnerID;
                                transInfo.ToSkuID = invList[j].SkuID;
                                transInfo.ToSkuDescr = invList[j].SkuDescr;
                                transInfo.ToLoc = toLoc;
                                transInfo.ToLpnID = invList[j].LpnID;
                                transInfo.ToQty = invList[j].AvailableQty;
                                transInfo.ToPackID = skuInfo.PackID;
                                transInfo.ToUomID = packInfo.PackUom1;


                                //3.查询数据库中是否存在相同的批属性
                                string lot = lotAttributeDA.CheckIsHasSameLot(database, tx, transRreceiptLot, fromOwnerID, fromSkuID, dataBaseID[0]);

                                if (string.IsNullOrEmpty(lot))
                                {
                                    //如果批次号为空，则插入批属性表
                                    LotAttributeInfo lotAttributeInfo = new LotAttributeInfo();

                                    lotAttributeInfo.Lot = commonMethod.GenNextNumStr(database, tx, "LOT_ATTRIBUTE", dataBaseID[0]);
                                    lotAttributeInfo.LotAttr01 = transRreceiptLot.LotAttr01;
                                    lotAttributeInfo.LotAttr02 = transRreceiptLot.LotAttr02;
                                    lotAttributeInfo.LotAttr03 = transRreceiptLot.LotAttr03;
                                    lotAttributeInfo.LotAttr04 = transRreceiptLot.LotAttr04;
                                    lotAttributeInfo.LotAttr05 = transRreceiptLot.LotAttr05;
                                    lotAttributeInfo.LotAttr06 = transRreceiptLot.LotAttr06;
                                    lotAttributeInfo.LotAttr07 = transRreceiptLot.LotAttr07;
                                    lotAttributeInfo.LotAttr08 = transRreceiptLot.LotAttr08;
                                    lotAttributeInfo.LotAttr09 = transRreceiptLot.LotAttr09;
                                    lotAttributeInfo.LotAttr10 = transRreceiptLot.LotAttr10;
                                    lotAttributeInfo.OwnerID = fromOwnerID;
                                    lotAttributeInfo.SkuID = fromSkuID;
                                    lotAttributeInfo.ProduceDate = transRreceiptLot.ProduceDate;
                                    lotAttributeInfo.ReceiptDate = transRreceiptLot.ReceiptDate;
                                    lotAttributeInfo.ExpiryDate = transRreceiptLot.ExpiryDate;
                                    lotAttributeInfo.ExternalLot = transRreceiptLot.ExternalLot;
                                    lotAttributeInfo.VendorID = transRreceiptLot.VendorID;
                                    lotAttributeInfo.CreatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.CreatedDate = System.DateTime.Now;
                                    lotAttributeInfo.UpdatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.UpdatedDate = System.DateTime.Now;

                                    lotAttributeDA.InsertLotAttribute(database, tx, lotAttributeInfo, dataBaseID[0]);

                                    transInfo.ToLot = lotAttributeInfo.Lot;

                                }
                                else
                                {
                                    transInfo.ToLot = lot;
                                }

                                transInfo.TransferDate = System.DateTime.Now;
                                transInfo.Status = "New";
                                // Udf1 stores the line's quantity as text, equal to FromQty and
                                // ToQty.
                                transInfo.Udf1 = invList[j].AvailableQty.ToString();//放置完成数量
                                transInfo.TransferLotInfo = transRreceiptLot;
                                transDetailList.Add(transInfo);
                            }
                            else if (sumQty == fromQty)
                            {
                                transInfo.FromOwnerID = invList[j].OwnerID;
                                transInfo.FromSkuID = invList[j].SkuID;
                                transInfo.FromSkuDescr = invList[j].SkuDescr;
                                transInfo.FromLoc = invList[j].Loc;
                                transInfo.FromLot = invList[j].Lot;
                                transInfo.FromLpnID = invList[j].LpnID;
                                transInfo.FromQty = invList[j].AvailableQty;
                                transInfo.FromPackID = skuInfo.PackID;
                                transInfo.FromUomID = packInfo.PackUom1;

                                transInfo.ToOwnerID = invList[j].OwnerID;
                                transInfo.ToSkuID = invList[j].SkuID;
                                transInfo.ToSkuDescr = invList[j].SkuDescr;
                                transInfo.ToLoc = toLoc;
                                transInfo.ToLpnID = invList[j].LpnID;
                                transInfo.ToQty = invList[j].AvailableQty;
                                transInfo.ToPackID = skuInfo.PackID;
                                transInfo.ToUomID = packInfo.PackUom1;


                                //3.查询数据库中是否存在相同的批属性
                                string lot = lotAttributeDA.CheckIsHasSameLot(database, tx, transRreceiptLot, fromOwnerID, fromSkuID, dataBaseID[0]);

                                if (string.IsNullOrEmpty(lot))
                                {
                                    //如果批次号为空，则插入批属性表
                                    LotAttributeInfo lotAttributeInfo = new LotAttributeInfo();

                                    lotAttributeInfo.Lot = commonMethod.GenNextNumStr(database, tx, "LOT_ATTRIBUTE", dataBaseID[0]);
                                    lotAttributeInfo.LotAttr01 = transRreceiptLot.LotAttr01;
                                    lotAttributeInfo.LotAttr02 = transRreceiptLot.LotAttr02;
                                    lotAttributeInfo.LotAttr03 = transRreceiptLot.LotAttr03;
                                    lotAttributeInfo.LotAttr04 = transRreceiptLot.LotAttr04;
                                    lotAttributeInfo.LotAttr05 = transRreceiptLot.LotAttr05;
                                    lotAttributeInfo.LotAttr06 = transRreceiptLot.LotAttr06;
                                    lotAttributeInfo.LotAttr07 = transRreceiptLot.LotAttr07;
                                    lotAttributeInfo.LotAttr08 = transRreceiptLot.LotAttr08;
                                    lotAttributeInfo.LotAttr09 = transRreceiptLot.LotAttr09;
                                    lotAttributeInfo.LotAttr10 = transRreceiptLot.LotAttr10;
                                    lotAttributeInfo.OwnerID = fromOwnerID;
                                    lotAttributeInfo.SkuID = fromSkuID;
                                    lotAttributeInfo.ProduceDate = transRreceiptLot.ProduceDate;
                                    lotAttributeInfo.ReceiptDate = transRreceiptLot.ReceiptDate;
                                    lotAttributeInfo.ExpiryDate = transRreceiptLot.ExpiryDate;
                                    lotAttributeInfo.ExternalLot = transRreceiptLot.ExternalLot;
                                    lotAttributeInfo.VendorID = transRreceiptLot.VendorID;
                                    lotAttributeInfo.CreatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.CreatedDate = System.DateTime.Now;
                                    lotAttributeInfo.UpdatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.UpdatedDate = System.DateTime.Now;

                                    lotAttributeDA.InsertLotAttribute(database, tx, lotAttributeInfo, dataBaseID[0]);

                                    transInfo.ToLot = lotAttributeInfo.Lot;

                                }
                                else
                                {
                                    transInfo.ToLot = lot;
                                }

                                transInfo.TransferDate = System.DateTime.Now;
                                transInfo.Status = "New";
                                transInfo.Udf1 = invList[j].AvailableQty.ToString();//放置完成数量
                                transInfo.TransferLotInfo = transRreceiptLot;
                                transDetailList.Add(transInfo);

                                break;
                            }
                            else
                            {
                                // u is the overshoot past FROM_QTY; this row contributes only
                                // AvailableQty minus u, and the loop stops.
                                decimal u = sumQty - fromQty;

                                transInfo.FromOwnerID = invList[j].OwnerID;
                                transInfo.FromSkuID = invList[j].SkuID;
                                transInfo.FromSkuDescr = invList[j].SkuDescr;
                                transInfo.FromLoc = invList[j].Loc;
                                transInfo.FromLot = invList[j].Lot;
                                transInfo.FromLpnID = invList[j].LpnID;
                                transInfo.FromQty = invList[j].AvailableQty - u;
                                transInfo.FromPackID = skuInfo.PackID;
                                transInfo.FromUomID = packInfo.PackUom1;

                                transInfo.ToOwnerID = invList[j].OwnerID;
                                transInfo.ToSkuID = invList[j].SkuID;
                                transInfo.ToSkuDescr = invList[j].SkuDescr;
                                transInfo.ToLoc = toLoc;
                                transInfo.ToLpnID = invList[j].LpnID;
                                transInfo.ToQty = invList[j].AvailableQty - u;
                                transInfo.ToPackID = skuInfo.PackID;
                                transInfo.ToUomID = packInfo.PackUom1;


                                //3.查询数据库中是否存在相同的批属性
                                string lot = lotAttributeDA.CheckIsHasSameLot(database, tx, transRreceiptLot, fromOwnerID, fromSkuID, dataBaseID[0]);

                                if (string.IsNullOrEmpty(lot))
                                {
                                    //如果批次号为空，则插入批属性表
                                    LotAttributeInfo lotAttributeInfo = new LotAttributeInfo();

                                    lotAttributeInfo.Lot = commonMethod.GenNextNumStr(database, tx, "LOT_ATTRIBUTE", dataBaseID[0]);
                                    lotAttributeInfo.LotAttr01 = transRreceiptLot.LotAttr01;
                                    lotAttributeInfo.LotAttr02 = transRreceiptLot.LotAttr02;
                                    lotAttributeInfo.LotAttr03 = transRreceiptLot.LotAttr03;
                                    lotAttributeInfo.LotAttr04 = transRreceiptLot.LotAttr04;
                                    lotAttributeInfo.LotAttr05 = transRreceiptLot.LotAttr05;
                                    lotAttributeInfo.LotAttr06 = transRreceiptLot.LotAttr06;
                                    lotAttributeInfo.LotAttr07 = transRreceiptLot.LotAttr07;
                                    lotAttributeInfo.LotAttr08 = transRreceiptLot.LotAttr08;
                                    lotAttributeInfo.LotAttr09 = transRreceiptLot.LotAttr09;
                                    lotAttributeInfo.LotAttr10 = transRreceiptLot.LotAttr10;
                                    lotAttributeInfo.OwnerID = fromOwnerID;
                                    lotAttributeInfo.SkuID = fromSkuID;
                                    lotAttributeInfo.ProduceDate = transRreceiptLot.ProduceDate;
                                    lotAttributeInfo.ReceiptDate = transRreceiptLot.ReceiptDate;
                                    lotAttributeInfo.ExpiryDate = transRreceiptLot.ExpiryDate;
                                    lotAttributeInfo.ExternalLot = transRreceiptLot.ExternalLot;
                                    lotAttributeInfo.VendorID = transRreceiptLot.VendorID;
                                    lotAttributeInfo.CreatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.CreatedDate = System.DateTime.Now;
                                    lotAttributeInfo.UpdatedBy = pubParasInfo.UserID;
                                    lotAttributeInfo.UpdatedDate = System.DateTime.Now;

                                    lotAttributeDA.InsertLotAttribute(database, tx, lotAttributeInfo, dataBaseID[0]);

                                    transInfo.ToLot = lotAttributeInfo.Lot;

                                }
                                else
                                {
                                    transInfo.ToLot = lot;
                                }

                                transInfo.TransferDate = System.DateTime.Now;
                                transInfo.Status = "New";
                                transInfo.Udf1 = (invList[j].AvailableQty-u).ToString();//放置完成数量
                                transInfo.TransferLotInfo = transRreceiptLot;
                                transDetailList.Add(transInfo);

                                break;
                            }

                        }

                    }

                    //保存至数据库
                    int lineid = 10;
                    foreach (TransferDetailInfo transInfo in transDetailList)
                    {
                        // LineID values run 10, 20, 30 in the order the lines were built, across
                        // all sheet rows.
                        transInfo.LineID = lineid;

                        transInfo.TransferID = transferID;
                        transInfo.CreatedBy = pubParasInfo.UserID;
                        transInfo.CreatedDate = System.DateTime.Now;
                        transInfo.UpdatedBy = pubParasInfo.UserID;
                        transInfo.UpdatedDate = System.DateTime.Now;
                        transferDetailDA.InsertTransferDetail(database, tx, transInfo, dataBaseID[0]);
                        lineid = lineid + 10;
                    }

                    // A single commit covers every new lot attribute and every detail line, so a
                    // failure on any sheet row leaves the transfer with no detail lines.
                    tx.Commit();
                }
                catch (Exception ex)
                {
                    tx.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.eWMSWebUnknow);
                }
                finally
                {
                    conn.Close();
                }

            }
            return retResult;
        }
        #endregion
        #endregion

    }
}
