/*
 * Allocates inventory to outbound order lines and ships the resulting pick details, keeping lot,
 * lot/location/LPN and SKU/location quantities in step with order line and order header status. A
 * constructor resolves the warehouse name to a database ID list, and the first entry of that list
 * is passed to every data-access call. Each write method opens its own connection and transaction
 * and passes the same db and tran to every call, so a whole batch commits or rolls back together.
 * Exceptions are rolled back and handed to CommonErrorHandler rather than rethrown here.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System;
using System.Collections;

namespace WMS6.BLL
{
    public class XorderDetailBLL
    {
        #region Fields
        /// <summary>
        /// The factory creates each data-access object once per type, and all instances share it;
        /// every call is given the warehouse database ID explicitly.
        /// </summary>
        private static readonly IXorderDetailDA XorderDetailDA = DataAccess.CreateXorderDetailDA();
        private static readonly IXordersDA XordersDA = DataAccess.CreateXordersDA();
        private static readonly IXpickDetailDA XpickDetailDA = DataAccess.CreateXpickDetailDA();

        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvLotDA invlotDA = DataAccess.CreateInvLotDA();
        private static readonly IInvLotLocLpnDA invLotLocLpn = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvSkuLocDA InvSkuLoc = DataAccess.CreateInvSkuLocDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();

        /// <summary>
        /// Warehouse database IDs from GetDataBaseID; only element 0 is used. It stays null unless
        /// a constructor got a non-empty warehouse name, and any method that indexes it then
        /// throws.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Supplies UserID for the CreatedBy/UpdatedBy fields and is passed to order header status
        /// updates; it is null after the parameterless constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        private string currentWhName = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so none of the methods below can run on an
        /// instance built this way.
        /// </summary>
        public XorderDetailBLL()
        { }
        public XorderDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                currentWhName = currentWH;
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");//弹出此仓没有分配数据库的警告
                }
                // Only CurrentWH is filled in, so every UserID written later by allocation or
                // shipping is this object's default value. It is created even when no database IDs
                // were found.
                pubParasInfo = new PubParasInfo { CurrentWH = currentWH };
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");//弹出此仓没有分配数据库警告
            }
        }
        /// <summary>
        /// Keeps the caller's parameters only when a database ID list was found; otherwise
        /// pubParasInfo stays null.
        /// </summary>
        public XorderDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                currentWhName = tempPubParasInfo.CurrentWH;
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//弹出此仓没有分配数据库的警告
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Replaces the instance made on the line above, so the class holds the
                    // caller's object by reference and sees any later change to it.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);//弹出此仓没有分配数据库警告
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Single lookup outside any transaction. It throws if dataBaseID was never resolved.
        /// </summary>
        public XorderDetailInfo GetXorderDetailInfoByID(string xordersID,string lineID)
        {
            XorderDetailInfo xOrderDetailInfo = XorderDetailDA.GetXorderDetailByID(xordersID, lineID, dataBaseID[0]);
            return xOrderDetailInfo;
        }
        /// <summary>
        /// Returns the line ID as a string when at least one row was updated. It returns an empty
        /// string when no row matched or the update failed. The transaction is committed even when
        /// zero rows were affected.
        /// </summary>
        public string UpdateXOrdreDetail(XorderDetailInfo xorderDetailInfo)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string retval = string.Empty;
            try
            {
                if (XorderDetailDA.UpdateXorderDetail(db, tran, xorderDetailInfo, dataBaseID[0]) > 0)
                {
                    retval = xorderDetailInfo.LineID.ToString();
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }

            return retval;
        }
        /// <summary>
        /// Greedily allocates inventory whose lot attribute 10 equals receiptID to each listed line
        /// of one order, in list order, writing a pick detail per inventory row used. It returns
        /// the processed line IDs joined with trailing commas, for example "1,2,".
        /// </summary>
        public string XorderAllocate(string receiptID,string xorderID,List<string> lineID)
        {
            string retstr = string.Empty;
            string orderStatus = string.Empty;
            bool hasUnallocated = false;

            string thisWH = dataBaseID[0];

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //===========string   declare===========
                #region
                OutboundMgtBLL temoutBLL = new OutboundMgtBLL(pubParasInfo);
                // A lot-attribute template with only LotAttr10 set to the receipt ID; it is the
                // filter for the inventory lookup of every line.
                ReceiptLotInfo rLotInfo = new ReceiptLotInfo();
                rLotInfo.LotAttr10 = receiptID;
                #endregion
                for (int i = 0; lineID.Count > i; i++)
                {
                    //===========string   declare===========
                    #region
                    XorderDetailInfo xorderdetail = XorderDetailDA.GetXorderDetailByID(xorderID, lineID[i], thisWH);
                    // Candidates are limited to the line's owner and SKU, and they are consumed in
                    // the order the data layer returns them.
                    List<InvLotLocLpnInfo> invLotList = invLotLocLpnDA.GetInvLotLocLpnByLotAttribute(rLotInfo, xorderdetail.OwnerID, xorderdetail.SkuID, thisWH);

                    #endregion
                    
                    // A line with no matching inventory keeps its quantities and status, does not
                    // set hasUnallocated, and is still appended to the returned IDs.
                    if (invLotList != null && invLotList.Count > 0)
                    {
                        decimal thisAllocatedQty = 0;//本次分配数量值                       
                        // Remaining demand, e.g. OriginalQty 10 with ProcessedQty 4 leaves 6 to
                        // allocate.
                        decimal sumXorderDetailPendingQty = xorderdetail.OriginalQty - xorderdetail.ProcessedQty; //订单明细待处理数量值
                        // Saved so that after the loop the code can tell whether anything at all
                        // was allocated to this line.
                        decimal startPendingQty = sumXorderDetailPendingQty;

                        foreach (InvLotLocLpnInfo tempInvInfo in invLotList)
                        {
                            if (sumXorderDetailPendingQty <= 0)
                            {
                                break;
                            }
                            // Rows with no on-hand quantity are skipped without writing anything.
                            if (tempInvInfo.Qty > 0)
                            {
                                // Free quantity of this row, e.g. Qty 10, AllocatedQty 3,
                                // PickedQty 2 and the rest 0 gives 5.
                                thisAllocatedQty = tempInvInfo.Qty - tempInvInfo.AllocatedQty - tempInvInfo.PickedQty - tempInvInfo.ArchiveQty - tempInvInfo.ExpectedQty - tempInvInfo.PickinprocessQty;//库位货位上总待分配量 = 总量 - 分配量 - 拣货量 - 已转档量 - 预计量 - 拣货中量 

                                // Trace with 6 pending: a row with 5 free takes the else-if
                                // branch, allocates 5 and leaves 1. A next row with 4 free takes
                                // this branch and allocates only 1, and the check at the loop top
                                // then breaks.
                                if (thisAllocatedQty >= sumXorderDetailPendingQty)
                                {
                                    thisAllocatedQty = sumXorderDetailPendingQty;
                                    sumXorderDetailPendingQty = 0;
                                }
                                else if (thisAllocatedQty > 0)
                                {
                                    sumXorderDetailPendingQty = sumXorderDetailPendingQty - thisAllocatedQty;
                                }
                                else             //库区总的待分配数量小于等于0不参与本次分配程序
                                {
                                    // A row with nothing free contributes no pick detail and no
                                    // quantity changes.
                                    continue;
                                }

                                //===========UpdateAllocateQTY===========
                                #region
                                //===========InvLotInfo===========
                                #region
                                //更改库存信息
                                InvLotInfo invLotInfoObj = new InvLotInfo();
                                invLotInfoObj.Lot = tempInvInfo.Lot;
                                invLotInfoObj.UpdatedBy = pubParasInfo.UserID;
                                // The same quantity goes to the lot, lot/location/LPN and
                                // SKU/location updates below, so the three allocation levels move
                                // together inside one transaction. Weights are passed as zero.
                                invLotInfoObj.AllocatedQty = thisAllocatedQty;
                                invLotInfoObj.AllocatedGrossWgt = 0;
                                invLotInfoObj.AllocatedNetWgt = 0;

                                invlotDA.UpdateInvLot(db, tran, invLotInfoObj, InvLotUpdateType.AllocatedQtyWgtOnly, thisWH);
                                #endregion
                                //===========InvLotLocLpnInfo===========
                                #region
                                //更改库存明细信息
                                InvLotLocLpnInfo invLotLocLpnInfoObj = new InvLotLocLpnInfo();
                                invLotLocLpnInfoObj.Lot = tempInvInfo.Lot;
                                invLotLocLpnInfoObj.Loc = tempInvInfo.Loc;
                                invLotLocLpnInfoObj.LpnID = tempInvInfo.LpnID;
                                invLotLocLpnInfoObj.AllocatedQty = thisAllocatedQty;
                                invLotLocLpnInfoObj.UpdatedBy = pubParasInfo.UserID;

                                invLotLocLpnDA.UpdateInvLotLocLpn(db, tran, invLotLocLpnInfoObj, InvLotLocLpnUpdateType.AllocatedQty, thisWH);
                                #endregion
                                //===========InvSkuLocInfo===========
                                #region
                                //更改货位的数量信息
                                InvSkuLocInfo InvSkuLocInfoObj = new InvSkuLocInfo();
                                InvSkuLocInfoObj.Loc = tempInvInfo.Loc;
                                InvSkuLocInfoObj.SkuID = tempInvInfo.SkuID;
                                InvSkuLocInfoObj.OwnerID = tempInvInfo.OwnerID;
                                InvSkuLocInfoObj.UpdatedBy = pubParasInfo.UserID;
                                InvSkuLocInfoObj.AllocatedQty = thisAllocatedQty;

                                InvSkuLoc.UpdateInvSkuLoc(db, tran, InvSkuLocInfoObj, InvSkuLocUpdateType.AllocatedQty, thisWH);
                                #endregion
                                //===========XpickDetailInfo===========
                                #region
                                XpickDetailInfo xPickDetailobj = new XpickDetailInfo();
                                // Pick detail IDs come from the PICK_DETAIL sequence inside the
                                // transaction, so a rollback covers the numbering call's database
                                // work as well.
                                xPickDetailobj.PickDetailID = commonMethod.GenNextNumStr(db, tran, "PICK_DETAIL", thisWH);
                                xPickDetailobj.Altsku = "";
                                xPickDetailobj.PickHeaderID = "";
                                xPickDetailobj.CartonGroup = "";
                                xPickDetailobj.CartonType = "";
                                xPickDetailobj.CaseID = "";
                                xPickDetailobj.DoCartonize = "";
                                xPickDetailobj.Door = "";
                                xPickDetailobj.DoReplenish = "";
                                xPickDetailobj.DropID = "";
                                xPickDetailobj.EffectiveDate = DateTime.Now;
                                xPickDetailobj.CaseID = "";
                                xPickDetailobj.LoadID = "";
                                xPickDetailobj.Loc = tempInvInfo.Loc;
                                xPickDetailobj.Lot = tempInvInfo.Lot;
                                xPickDetailobj.LpnID = tempInvInfo.LpnID;
                                xPickDetailobj.MovedQty = 0;
                                xPickDetailobj.OptimizeCop = "";
                                xPickDetailobj.OrderID = xorderdetail.OrderID;
                                xPickDetailobj.OrderLineID = xorderdetail.LineID;
                                xPickDetailobj.OwnerID = xorderdetail.OwnerID;
                                xPickDetailobj.PackID = "";
                                xPickDetailobj.PickMethod = "";
                                xPickDetailobj.Qty = thisAllocatedQty;
                                xPickDetailobj.Refid = "";
                                xPickDetailobj.ReplenishZone = "";
                                xPickDetailobj.Route = "";
                                xPickDetailobj.SkuID = xorderdetail.SkuID;
                                xPickDetailobj.Status = PickDetailStatus.New;
                                xPickDetailobj.Stop = xPickDetailobj.Stop;
                                // The pick destination is derived from the source location through
                                // OutboundMgtBLL, using the same transaction.
                                xPickDetailobj.ToLoc = temoutBLL.GetDetailPickToLocByFromLoc(db, tran, tempInvInfo.Loc, thisWH);
                                xPickDetailobj.UomID = "";
                                xPickDetailobj.UomQty = 0;
                                xPickDetailobj.WaveID = "";
                                xPickDetailobj.UpdateSource = "";
                                xPickDetailobj.CreatedBy = pubParasInfo.UserID;
                                xPickDetailobj.UpdatedBy = xPickDetailobj.CreatedBy;

                                // One pick detail per inventory row touched, carrying that row's
                                // lot, location and LPN.
                                XpickDetailDA.InsertXpickDetail(db, tran, xPickDetailobj, thisWH);

                                #endregion
                                #endregion
                            }
                        }

                        // Full allocation: every open quantity is cleared and the line becomes
                        // Allocated.
                        if (sumXorderDetailPendingQty == 0)                             //生成拣货单后该条订单记录的数量和状态信息更改（完全分配）
                        {
                            xorderdetail.ProcessedQty = xorderdetail.OriginalQty;
                            xorderdetail.ShippedQty = 0;
                            xorderdetail.ToProcessQty = 0;
                            xorderdetail.OpenQty = 0;
                            xorderdetail.ProcessedQty = xorderdetail.OriginalQty;
                            xorderdetail.Status = "Allocated";

                            // Once any earlier line was partial, the order stays PartAllocated;
                            // Allocated only wins while every line so far was complete.
                            if (orderStatus != "PartAllocated")
                            {
                                orderStatus = "Allocated";
                            }
                        }
                        else if (sumXorderDetailPendingQty == startPendingQty)
                        {
                            hasUnallocated = true;
                            continue;
                        }
                        else                                                 //生成拣货单后该条订单记录的数量和状态信息更改（部分分配）
                        {
                            // Partial case, e.g. OriginalQty 10 with 1 still pending gives
                            // ProcessedQty 9 and ToProcessQty and OpenQty 1.
                            xorderdetail.ProcessedQty = xorderdetail.OriginalQty - sumXorderDetailPendingQty;
                            xorderdetail.ShippedQty = 0;
                            xorderdetail.ToProcessQty = sumXorderDetailPendingQty;
                            xorderdetail.OpenQty = sumXorderDetailPendingQty;
                            xorderdetail.Status = "PartAllocated";
                            orderStatus = "PartAllocated";
                        }
                        // Writes back the quantities and status set in the branches above; the
                        // zero-allocation branch never reaches this call.
                        XorderDetailDA.UpdateXorderDetail(db, tran, xorderdetail, thisWH);
                    }
                    retstr += lineID[i] + ",";
                }

                //============string   declare=================
                #region
                if (hasUnallocated && orderStatus == "Allocated")
                {
                    orderStatus = "PartAllocated";
                }
                // orderStatus is empty only when no line allocated anything. The exception then
                // rolls back the transaction, including any line lookups' side effects.
                if (!string.IsNullOrEmpty(orderStatus))
                {
                    XordersDA.UpdateXordersStatus(db, tran, orderStatus, xorderID, thisWH, pubParasInfo);
                }
                else
                {
                    throw new Exception("分配失败!未找到合适的数据进行分配!");
                }
                #endregion

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return retstr;
        }
        /// <summary>
        /// Ships each listed pick detail in one transaction. Each one is marked Shipped, reduces
        /// three inventory levels and its LPN, writes an inventory transaction, updates its order
        /// line and recomputes the order header. It returns the count as a string after commit, or
        /// "0" if anything failed.
        /// </summary>
        public string XPickDetailShipping(List<string> XpickDetailID)
        {
            #region 变量
            int i = 0;
            List<string> list = new List<string>();
            string thisWH = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            #endregion
            try
            {
                Hashtable hash = new Hashtable();
                for(int j=0;j< XpickDetailID.Count;j++)
                {
                    #region 变量
                    // Read before the status change; its quantity, lot, location and owner drive
                    // every later update in this iteration.
                    XpickDetailInfo XpickDetailInfoObj = XpickDetailDA.GetXpickDetailByID(db, tran, XpickDetailID[j], thisWH);
                    #endregion
                    #region 变更拣货明细信息
                   XpickDetailDA.UpdateXpickDetailStatus(db, tran, XpickDetailID[j], PickDetailStatus.Shipped, thisWH, pubParasInfo);
                    #endregion
                    #region 变更库存数量信息
                    InvLotInfo invinfo = new InvLotInfo();
                    invinfo.Lot = XpickDetailInfoObj.Lot;
                    invinfo.UpdatedBy = pubParasInfo.UserID;
                    invinfo.Qty = XpickDetailInfoObj.Qty;
                    // The XShippedQty update types receive the pick quantity; the lot,
                    // lot/location/LPN and SKU/location updates all use the same amount.
                    invlotDA.UpdateInvLot(db, tran, invinfo, InvLotUpdateType.XShippedQty, thisWH);
                    #endregion
                    #region 变更货位明细数量信息
                    InvLotLocLpnInfo InvLotLocLpnobj = new InvLotLocLpnInfo();
                    InvLotLocLpnobj.Lot = XpickDetailInfoObj.Lot;
                    InvLotLocLpnobj.Loc = XpickDetailInfoObj.Loc;
                    InvLotLocLpnobj.LpnID = XpickDetailInfoObj.LpnID;
                    InvLotLocLpnobj.Qty = XpickDetailInfoObj.Qty;
                    InvLotLocLpnobj.UpdatedBy = pubParasInfo.UserID;
                    invLotLocLpn.UpdateInvLotLocLpn(db, tran, InvLotLocLpnobj, InvLotLocLpnUpdateType.XShippedQty ,thisWH); 
                    #endregion
                    #region 变更货位数量信息
                    InvSkuLocInfo InvSkuLocobj = new InvSkuLocInfo();
                    InvSkuLocobj.Loc = XpickDetailInfoObj.Loc;
                    InvSkuLocobj.SkuID = XpickDetailInfoObj.SkuID;
                    InvSkuLocobj.OwnerID = XpickDetailInfoObj.OwnerID;
                    InvSkuLocobj.UpdatedBy = pubParasInfo.UserID;
                    InvSkuLocobj.Qty = XpickDetailInfoObj.Qty;
                    InvSkuLoc.UpdateInvSkuLoc(db, tran, InvSkuLocobj, InvSkuLocUpdateType.XShippedQty, thisWH);
                    #endregion
                    #region 变更板号数量信息
                    LpnInfo LpnInfoObj = new LpnInfo();
                    // The LPN step runs only when the pick detail has an LPN and it is found. Its
                    // quantity is reduced directly, e.g. 20 on the LPN minus a pick of 5 leaves
                    // 15.
                    if(!string.IsNullOrEmpty(XpickDetailInfoObj.LpnID))
                    {
                        LpnInfoObj = lpnDA.GetLpnByID(db, tran, XpickDetailInfoObj.LpnID, thisWH);
                        if(LpnInfoObj != null)
                        {
                            LpnInfoObj.Qty = LpnInfoObj.Qty - XpickDetailInfoObj.Qty;
                            LpnInfoObj.UpdatedBy = pubParasInfo.UserID;
                            lpnDA.UpdateLpn(db, tran, LpnInfoObj, LpnUpdateType.Qty, thisWH);
                        }
                    }
                    #endregion
                    #region 新增记录
                    // The returned transaction ID is not used here.
                    InsertConfirmPickedAndXShippedTrans(db, tran, XpickDetailInfoObj, "XSHIPPED", thisWH);
                    #endregion
                    #region 变更订单内容信息
                    // The order line is keyed by order ID and line ID as a string and receives the
                    // shipped quantity with status Shipped.
                    XorderDetailDA.UpdateXorderDetailStatusAndQty(db, tran, XpickDetailInfoObj.OrderID, XpickDetailInfoObj.OrderLineID.ToString(), "Shipped", XpickDetailInfoObj.Qty, pubParasInfo.UserID, thisWH);
                    #endregion
                    #region 变更订单主体信息
                    // The header status is recomputed after every pick detail. When several belong
                    // to one order, the last computation, made after all of their line updates in
                    // this transaction, is the one that remains.
                    string status = GetXorderStatus(db, tran, XpickDetailInfoObj.OrderID, thisWH);
                    XordersDA.UpdateXordersStatus(db, tran, status,XpickDetailInfoObj.OrderID, thisWH, pubParasInfo);
                    #endregion
                }
                tran.Commit();
                // Set only after a successful commit, so any failure leaves the return value at
                // "0".
                i = XpickDetailID.Count;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return i.ToString();
        }
        /// <summary>
        /// Returns "PartShipped" if any line of the order is still Allocated or PartAllocated,
        /// compared case-insensitively; otherwise, including for no lines or a null list, it
        /// returns "Shipped". Lines in any other status do not affect the result.
        /// </summary>
        private string GetXorderStatus(DataBase database, DbTransaction tran, string xorderID, string whLoginID)
        {
            List<XorderDetailInfo> XorderDetailInfoList = XorderDetailDA.GetXorderDetailListByID(database, tran, xorderID, whLoginID);
            string status = "Shipped";

            if (XorderDetailInfoList != null && XorderDetailInfoList.Count > 0)
            {
                foreach (XorderDetailInfo xorderDetailInfo in XorderDetailInfoList)
                {
                    if (string.Equals(xorderDetailInfo.Status, "ALLOCATED", StringComparison.OrdinalIgnoreCase) || string.Equals(xorderDetailInfo.Status, "PARTALLOCATED", StringComparison.OrdinalIgnoreCase))
                    {
                        status = "PartShipped";
                        break;
                    }
                }
            }

            return status;
        }
        /// <summary>
        /// Builds and inserts one inventory transaction for a pick detail and returns its ID from
        /// the INV_TRANS sequence. Only confirmType "XSHIPPED", compared in upper case, fills in
        /// locations, type, status and date and negates the quantity. Any other value leaves those
        /// fields unset and the quantity positive.
        /// </summary>
        private string InsertConfirmPickedAndXShippedTrans(DataBase database, DbTransaction tran, XpickDetailInfo xpickDetailInfo, string confirmType, string whLoginID)
        {
            InvTransInfo invTransInfo = new InvTransInfo();
            invTransInfo.TransID = commonMethod.GenNextNumStr(database, tran, "INV_TRANS", whLoginID);
            invTransInfo.OwnerID = xpickDetailInfo.OwnerID;
            invTransInfo.SkuID = xpickDetailInfo.SkuID;
            invTransInfo.Lot = xpickDetailInfo.Lot;
            invTransInfo.DocID = xpickDetailInfo.PickDetailID;
            invTransInfo.DocLineID = 0;
            invTransInfo.Qty = xpickDetailInfo.Qty;
            if (confirmType.ToUpper() == "XSHIPPED")
            {
                // Stock leaves from the pick destination chosen at allocation, not from the
                // original storage location; the LPN appears on both sides.
                invTransInfo.FromLoc = xpickDetailInfo.ToLoc;
                invTransInfo.FromLpnID = xpickDetailInfo.LpnID;
                invTransInfo.ToLoc = "";
                invTransInfo.ToLpnID = xpickDetailInfo.LpnID;

                invTransInfo.TransType = TransType.Shipment;
                invTransInfo.SourceTransType = TransSourceType.PickingUpdate;
                invTransInfo.Status = TransStatus.OK;
                invTransInfo.TransDate = DateTime.Now;
                // Shipments are recorded as outflows, e.g. a pick of 5 is written as -5.
                invTransInfo.Qty = xpickDetailInfo.Qty * -1;

            }

            LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(database, tran, xpickDetailInfo.Lot, whLoginID);

            // The type test is also false for null, so a missing lot attribute record leaves the
            // lot attributes and dates unset.
            if (lotAttributeInfo is LotAttributeInfo)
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

            invTransInfo.CaseCnt = 0;
            invTransInfo.InnerPack = 0;
            invTransInfo.Pallet = 0;
            invTransInfo.Cube = 0;
            invTransInfo.GrossWgt = 0;
            invTransInfo.NetWgt = 0;
            invTransInfo.OtherUnit1 = 0;
            invTransInfo.OtherUnit2 = 0;
            invTransInfo.PackID = xpickDetailInfo.PackID;
            invTransInfo.UomID = xpickDetailInfo.UomID;
            // Convert.ToInt32 on a decimal rounds to the nearest even integer, e.g. 2.5 becomes 2,
            // while UomQty keeps the exact value.
            invTransInfo.UomCalc = Convert.ToInt32(xpickDetailInfo.Qty);
            invTransInfo.UomQty = xpickDetailInfo.Qty;

            InvLotInfo invLotInfo = invlotDA.GetInvLotByID(database, tran, xpickDetailInfo.Lot, whLoginID);
            // UnitPrice is copied only when the lot record exists.
            if (invLotInfo is InvLotInfo)
            {
                invTransInfo.UnitPrice = invLotInfo.UnitPrice;
            }

            // Both audit fields come from the pick detail as read before the status update, not
            // from the current user.
            invTransInfo.CreatedBy = xpickDetailInfo.UpdatedBy;
            invTransInfo.UpdatedBy = xpickDetailInfo.UpdatedBy;
            invTransDA.InsertInvTrans(database, tran, invTransInfo, whLoginID);
            return invTransInfo.TransID;
        }
        #endregion
    }
}
