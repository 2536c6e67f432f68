/*
 * Reverses the shipment of shipped pick details and, in private helpers, builds transfer receipts
 * (ASNs) for a destination warehouse from picked lines. Both public cancel methods open one
 * connection and one transaction and pass that pair to every data-access call, so all inventory,
 * order, wave, load and adjustment changes for a batch commit or roll back together. For each pick
 * still in Shipped status they cancel its shipment transactions, write a reversal transaction, and
 * return quantity to the inventory tables, the LPN and the order line. They then recompute line,
 * order, wave and load statuses, and collect one adjustment line per pick, grouped by order, which
 * are written as adjustment headers and details after the loop. CancelShippingToOrderNew deletes
 * the pick detail, while CancelShippingToPicking keeps it and sets it back to Picked. The receipt
 * helpers merge pick lines by lot and price them from the source warehouse, then number and
 * describe them against the destination warehouse.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Linq;

using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.IDAL;

namespace WMS6.BLL
{
    /// <summary>
    /// Outbound OutboundMgtBLL    业务逻辑
    /// </summary>
    public partial class OutboundMgtBLL
    {
        #region 取消Shipping

        /// <summary>
        /// 取消Shipping
        /// </summary>
        /// <param name="pickDetailID">订单明细ID</param>
        /// <returns>取消成功的ID</returns>
        public string CancelShippingToOrderNew(List<string> pickDetailID)
        {
            // Handles each pick detail ID in order and skips any that are missing or not Shipped.
            // Each shipped pick is undone in full before the next one is read, so later picks see
            // the statuses written by earlier ones. All adjustment documents are written once at
            // the end, and the returned string lists the IDs that were reversed.
            WaveBLL waveBll = new WaveBLL(pubParasInfo);
            string strMessage = string.Empty;
            // The first entry of dataBaseID is used as the warehouse key for every data-access
            // call in this method.
            string whloginID = dataBaseID[0];

            OrderDetailBLL orderDetailBll = new OrderDetailBLL(pubParasInfo);
            OrdersBLL orderBll = new OrdersBLL(pubParasInfo);

            // Opening the connection before BeginTransaction is required, and the same database
            // and dbtran pair goes to every call below so the whole batch is one unit of work.
            DataBase database = new DataBase();
            DbConnection connection = database.connection;
            connection.Open();
            DbTransaction dbtran = connection.BeginTransaction();

            try
            {
                // Collects one AdjustmentInfo per order while the loop runs; headers are only
                // numbered and inserted after all picks are processed, so every line for an order
                // ends up under one header.
                List<AdjustmentInfo> adjInfos = new List<AdjustmentInfo>();

                for (int i = 0; i < pickDetailID.Count; i++)
                {
                    // The pick is read inside the transaction, so its status reflects changes
                    // already made earlier in this batch.
                    PickDetailInfo pickInfo = pickDetailDa.GetPickDetailByID(database, dbtran, pickDetailID[i], whloginID, pubParasInfo);//拣货明细单
                    if (pickInfo != null)
                    {
                        // Picks in any other status are ignored and their IDs are not added to the
                        // returned string.
                        if (pickInfo.Status == PickDetailStatus.Shipped)
                        {
                            //更新Trans状态为Cancelled
                            invTransDA.UpdateTransStatusByDocID(database, dbtran, pickInfo.PickDetailID, TransType.Shipment, TransSourceType.PickingUpdate, pubParasInfo.UserID, TransStatus.Cancelled, whloginID);

                            //插入转移信息
                            string strTransID = InsertConfirmPickedAndShippedTrans(database, dbtran, pickInfo, "SHIPMENTREVERAL", "", whloginID);

                            //生成Adjustment Info

                            AdjustmentInfo adjInfo = new AdjustmentInfo();
                            // AdjustmentID temporarily holds the order ID as a grouping key; the
                            // real adjustment number replaces it in the write-out loop.
                            adjInfo.AdjustmentID = pickInfo.OrderID;
                            adjInfo.OwnerID = pickInfo.OwnerID;
                            // Whether an existing entry counts as a match depends on
                            // AdjustmentInfo's equality comparison; when it does, the entry with
                            // the same order ID receives this pick as an extra detail line.
                            if (adjInfos.Contains(adjInfo))
                            {
                                foreach (AdjustmentInfo adjItem in adjInfos)
                                {
                                    AdjustmentInfo tempAdjInfo = adjItem;
                                    if (tempAdjInfo.AdjustmentID == adjInfo.AdjustmentID)
                                    {
                                        // Guards against an entry whose detail list was never
                                        // created before a line is added to it.
                                        if (tempAdjInfo.AdjustmentDetail == null)
                                        {
                                            tempAdjInfo.AdjustmentDetail = new List<AdjustmentDetailInfo>();
                                        }

                                        AdjustmentDetailInfo adjDetailInfo = new AdjustmentDetailInfo();
                                        adjDetailInfo.SkuID = pickInfo.SkuID;
                                        adjDetailInfo.OwnerID = pickInfo.OwnerID;
                                        adjDetailInfo.PackID = pickInfo.PackID;
                                        adjDetailInfo.UomID = pickInfo.UomID;
                                        adjDetailInfo.Loc = pickInfo.Loc;
                                        adjDetailInfo.Lot = pickInfo.Lot;
                                        adjDetailInfo.LpnID = pickInfo.LpnID;
                                        // The adjustment records the reversal as a negative
                                        // quantity, e.g. a pick of 5 becomes -5.
                                        adjDetailInfo.Qty = pickInfo.Qty * -1;
                                        // Links the adjustment line to the reversal transaction
                                        // written just above.
                                        adjDetailInfo.TransID = strTransID;
                                        adjDetailInfo.AdjustmentDate = DateTime.Now;
                                        // ReceiptID and ReceiptLineID carry the order ID and order
                                        // line, and ReferenceID carries the pick detail ID, so
                                        // each adjustment line can be traced back to what was
                                        // unshipped.
                                        adjDetailInfo.ReceiptID = pickInfo.OrderID;
                                        adjDetailInfo.ReceiptLineID = pickInfo.OrderLineID;
                                        adjDetailInfo.ReferenceID = pickInfo.PickDetailID; 
                                        adjDetailInfo.Remark = "";
                                        adjDetailInfo.ReasonCode = AdjReasonCode.UnShipping;

                                        tempAdjInfo.AdjustmentDetail.Add(adjDetailInfo);
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                // First pick seen for this order: the header gets a new detail
                                // list with this pick as its first line and is added to the
                                // collection. AdjustmentDate is not set here; it is filled in for
                                // every line when the details are inserted.
                                adjInfo.AdjustmentDetail = new List<AdjustmentDetailInfo>();

                                AdjustmentDetailInfo adjDetailInfo = new AdjustmentDetailInfo();
                                adjDetailInfo.SkuID = pickInfo.SkuID;
                                adjDetailInfo.OwnerID = pickInfo.OwnerID;
                                adjDetailInfo.PackID = pickInfo.PackID;
                                adjDetailInfo.UomID = pickInfo.UomID;
                                adjDetailInfo.Loc = pickInfo.Loc;
                                adjDetailInfo.Lot = pickInfo.Lot;
                                adjDetailInfo.LpnID = pickInfo.LpnID;
                                adjDetailInfo.Qty = pickInfo.Qty * -1;
                                adjDetailInfo.TransID = strTransID;
                                adjDetailInfo.ReceiptID = pickInfo.OrderID;
                                adjDetailInfo.ReceiptLineID = pickInfo.OrderLineID;
                                adjDetailInfo.ReferenceID = pickInfo.PickDetailID; 
                                adjDetailInfo.Remark = "";
                                adjDetailInfo.ReasonCode = AdjReasonCode.UnShipping;

                                adjInfo.AdjustmentDetail.Add(adjDetailInfo);

                                adjInfos.Add(adjInfo);
                            }

                            //invlot unshippedQty
                            InvLotInfo invLotInfo = new InvLotInfo();
                            invLotInfo.Lot = pickInfo.Lot;
                            invLotInfo.UpdatedBy = pubParasInfo.UserID;
                            // The positive pick quantity is passed; the UnShippedQty update type
                            // decides how the lot row is changed.
                            invLotInfo.Qty = pickInfo.Qty;
                            invLotDA.UpdateInvLot(database, dbtran, invLotInfo, InvLotUpdateType.UnShippedQty, whloginID);

                            //invlotloclpn unshippedQty
                            InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                            // The lot, location and LPN row is keyed on the pick's Loc, which is
                            // the source location; the to-picking variant below uses ToLoc
                            // instead.
                            invLotLocLpnInfo.Lot = pickInfo.Lot;
                            invLotLocLpnInfo.Loc = pickInfo.Loc;
                            invLotLocLpnInfo.LpnID = pickInfo.LpnID;
                            invLotLocLpnInfo.Qty = pickInfo.Qty;
                            invLotLocLpnInfo.UpdatedBy = pubParasInfo.UserID;
                            invLotLocLpnDA.UpdateInvLotLocLpn(database, dbtran, invLotLocLpnInfo, InvLotLocLpnUpdateType.UnShippedQty, whloginID);

                            //invskuloc unshippedQty
                            InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                            // The SKU-location row is keyed on Loc, SKU and owner with the same
                            // positive quantity and update type.
                            invSkuLocInfo.Loc = pickInfo.Loc;
                            invSkuLocInfo.SkuID = pickInfo.SkuID;
                            invSkuLocInfo.OwnerID = pickInfo.OwnerID;
                            invSkuLocInfo.UpdatedBy = pubParasInfo.UserID;
                            invSkuLocInfo.Qty = pickInfo.Qty;
                            invSkuLocDA.UpdateInvSkuLoc(database, dbtran, invSkuLocInfo, InvSkuLocUpdateType.UnShippedQty, whloginID);

                            //update lpn
                            LpnInfo lpnInfo = new LpnInfo();
                            // LPN quantities are only touched when the pick carries an LPN, and an
                            // LPN that cannot be found is skipped. Example: an LPN holding 20 with
                            // a pick of 5 is saved with 25.
                            if(!String.IsNullOrEmpty(pickInfo.LpnID))
                            {
                                lpnInfo = lpnDA.GetLpnByID(database,dbtran,pickInfo.LpnID,whloginID);
                                if (lpnInfo != null)
                                {
                                    lpnInfo.Qty = lpnInfo.Qty + pickInfo.Qty;
                                    lpnInfo.UpdatedBy = pubParasInfo.UserID;
                                    lpnDA.UpdateLpn(database, dbtran, lpnInfo, LpnUpdateType.Qty, whloginID);
                                }
                            }

                            //更新orderDetail状态 与 ShippedQty
                            OrderDetailInfo orderDetailInfo = orderDetailDA.GetOrderDetailByID(database,dbtran,pickInfo.OrderID,pickInfo.OrderLineID.ToString(),whloginID,pubParasInfo);
                            // This subtraction changes only the in-memory copy and is used to
                            // derive the new line status; e.g. ShippedQty 10 minus a pick of 4
                            // gives 6. The database row itself is changed by the call below, which
                            // is given the positive pick quantity and the UnShippedQty update
                            // type.
                            orderDetailInfo.ShippedQty = orderDetailInfo.ShippedQty - pickInfo.Qty;
                            string orderDetailStatus = orderDetailBll.GetOrderDetailStatus(orderDetailInfo);
                            orderDetailDA.UpdateOrderDetailStatusAndQty(
                                database, dbtran,
                                pickInfo.OrderID, pickInfo.OrderLineID.ToString(),
                                orderDetailStatus, pickInfo.Qty,
                                pubParasInfo.UserID, OrderDetailUpdateType.UnShippedQty,
                                whloginID);

                            // The sales order line receives the same status and the pick quantity
                            // as a negative value, e.g. -4 for a pick of 4.
                            UpdateSalesOrderDetailStatusAndQty(database,dbtran,orderDetailInfo.OrderID,orderDetailInfo.LineID.ToString(),orderDetailStatus,pickInfo.Qty*-1,whloginID,pubParasInfo);

                            //更新waveDetail的状态
                            waveDetailDA.UpdateWaveDetailStatusByOrderID(
                                database, dbtran,
                                pickInfo.OrderID,
                                orderDetailStatus,
                                pubParasInfo.UserID,
                                whloginID);

                            //更新Order状态
                            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(database, dbtran, pickInfo.OrderID, whloginID, pubParasInfo);
                            // The order status is computed from the database inside this
                            // transaction after the line update, so it reflects the reversed line.
                            // The same value is written to the order and to the load details
                            // below.
                            string orderStatus = orderBll.GetOrderStatus(database, dbtran, pickInfo.OrderID, whloginID, pubParasInfo);
                            ordersDA.UpdateOrdersStatus(database, dbtran, pickInfo.OrderID, orderStatus, pubParasInfo.UserID, whloginID);

                            UpdateSalesOrderStatus(database,dbtran,pickInfo.OrderID,whloginID,pubParasInfo);

                            //更新Wave状态
                            waveBll.UpdateWaveStatusByOrderID(database, dbtran, pickInfo.OrderID);

                            //更新loadDetail的状态
                            loadDetailDA.UpdateLoadDetailStatusByOrderID(database, dbtran, pickInfo.OrderID, orderStatus, pubParasInfo.UserID, whloginID);

                            //如果PreAllocatePickDetail不为空需要更新preallocatepickdetailqty
                            if(!string.IsNullOrEmpty(pickInfo.PreallocatePickDetailID))
                            {
                                PreallocatePickDetailInfo preInfo = preAllocatePickDetailDA.GetPreallocatePickDetailByID(database,dbtran,pickInfo.PreallocatePickDetailID,whloginID);
                                // When the preallocation holds more than this pick, it is reduced
                                // by the pick quantity (e.g. 10 with a pick of 4 leaves 6). When
                                // it holds the same amount or less (e.g. 4 and 4), the
                                // preallocation row is deleted.
                                if(preInfo.Qty>pickInfo.Qty)
                                {
                                    preAllocatePickDetailDA.UpdatePreAllocatePickDetailQty(database,dbtran,pickInfo.PreallocatePickDetailID,pickInfo.Qty*-1,pubParasInfo.UserID,whloginID);
                                }
                                else
                                {
                                    preAllocatePickDetailDA.DeletePreallocatePickDetail(database,dbtran,new List<string>(){pickInfo.PreallocatePickDetailID},whloginID);
                                }
                            }

                            //删除PickDetail记录
                            pickDetailDa.DeletePickDetailByID(database,dbtran,pickDetailID[i],whloginID);

                            // IDs are appended with a trailing separator, e.g. "P1;P2;".
                            strMessage = strMessage + pickDetailID[i] + ";";
                        }
                    }
                }

                #region create adjustment info

                // Runs only when at least one pick was reversed; each collected order gets one
                // adjustment document.
                if (adjInfos.Count > 0)
                {
                    foreach (AdjustmentInfo adjItem in adjInfos)
                    {
                        AdjustmentInfo tempAdjInfo = adjItem;

                        string strAdjustmentID = string.Empty;
                        // A new number is drawn from the ADJUSTMENT sequence within the
                        // transaction, so a rollback also discards its use here along with the
                        // inserted rows.
                        strAdjustmentID = commonMethod.GenNextNumStr(database, dbtran, "ADJUSTMENT", whloginID);//生成调整单号
                        // Overwrites the order ID that served as the grouping key.
                        tempAdjInfo.AdjustmentID = strAdjustmentID;
                        tempAdjInfo.AdjustmentDate = DateTime.Now;

                        tempAdjInfo.IsActive = "Y";
                        tempAdjInfo.Remark = "";
                        tempAdjInfo.CreatedBy = pubParasInfo.UserID;
                        tempAdjInfo.UpdatedBy = tempAdjInfo.CreatedBy;

                        // 插入client端的table
                        adjustmentDA.InsertAdjustment(database, dbtran, tempAdjInfo, whloginID);

                        // Details are numbered in steps of ten in list order, e.g. three lines get
                        // 10, 20 and 30, and they all carry the header's number and creator.
                        for (int i = 0; tempAdjInfo.AdjustmentDetail.Count > i; i++)
                        {
                            tempAdjInfo.AdjustmentDetail[i].AdjustmentID = strAdjustmentID;
                            tempAdjInfo.AdjustmentDetail[i].AdjustmentDate = DateTime.Now;
                            tempAdjInfo.AdjustmentDetail[i].LineID = (i + 1) * 10;
                            tempAdjInfo.AdjustmentDetail[i].CreatedBy = tempAdjInfo.CreatedBy;
                            tempAdjInfo.AdjustmentDetail[i].UpdatedBy = tempAdjInfo.CreatedBy;
                            adjustmentDetailDA.InsertAdjustmentDetail(database, dbtran, tempAdjInfo.AdjustmentDetail[i], whloginID);
                        }
                    }
                }

                #endregion

                // Commits only after every pick and every adjustment has been written.
                dbtran.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back all updates in the batch, including adjustments
                // inserted so far, and is handed to the common error handler.
                dbtran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WMS6);
            }
            finally
            {
                // The connection is closed on every path, success or failure.
                connection.Close();
            }

            return strMessage;
        }

        /// <summary>
        /// 取消Shipping
        /// </summary>
        /// <param name="pickDetailID">订单明细ID</param>
        /// <returns>取消成功的ID</returns>
        public string CancelShippingToPicking(List<string> pickDetailID)
        {
            // Reverses shipments like CancelShippingToOrderNew but returns the goods to Picked
            // instead of removing the pick. Inventory changes use the UnShippedQtyToPicked update
            // types and the pick's ToLoc, the order line's picked quantity goes up, and the pick
            // detail is kept with status Picked. This variant has no preallocation handling.
            string strMessage = string.Empty;
            string whloginID = dataBaseID[0];

            OrderDetailBLL orderDetailBll = new OrderDetailBLL(pubParasInfo);
            OrdersBLL orderBll = new OrdersBLL(pubParasInfo);
            WaveBLL waveBll = new WaveBLL(pubParasInfo);

            DataBase database = new DataBase();
            DbConnection connection = database.connection;
            connection.Open();
            DbTransaction dbtran = connection.BeginTransaction();

            try
            {
                // One AdjustmentInfo per order, filled during the loop and written after it, as in
                // CancelShippingToOrderNew.
                List<AdjustmentInfo> adjInfos = new List<AdjustmentInfo>();

                for (int i = 0; i < pickDetailID.Count; i++)
                {
                    PickDetailInfo pickInfo = pickDetailDa.GetPickDetailByID(database, dbtran, pickDetailID[i], whloginID, pubParasInfo);//拣货明细单
                    if (pickInfo != null)
                    {
                        // Only Shipped picks are reversed; others are skipped and left out of the
                        // result.
                        if (pickInfo.Status == PickDetailStatus.Shipped)
                        {
                            //更新Trans状态为Cancelled
                            invTransDA.UpdateTransStatusByDocID(database, dbtran, pickInfo.PickDetailID, TransType.Shipment, TransSourceType.PickingUpdate, pubParasInfo.UserID, TransStatus.Cancelled, whloginID);

                            //插入转移信息
                            string strTransID = InsertConfirmPickedAndShippedTrans(database, dbtran, pickInfo, "SHIPMENTREVERAL", "", whloginID);

                            //生成Adjustment Info
                            AdjustmentInfo adjInfo = new AdjustmentInfo();
                            // The order ID serves as the grouping key until a real adjustment
                            // number is generated.
                            adjInfo.AdjustmentID = pickInfo.OrderID;
                            adjInfo.OwnerID = pickInfo.OwnerID;
                            if (adjInfos.Contains(adjInfo))
                            {
                                foreach (AdjustmentInfo adjItem in adjInfos)
                                {
                                    AdjustmentInfo tempAdjInfo = adjItem;
                                    if (tempAdjInfo.AdjustmentID == adjInfo.AdjustmentID)
                                    {
                                        if (tempAdjInfo.AdjustmentDetail == null)
                                        {
                                            tempAdjInfo.AdjustmentDetail = new List<AdjustmentDetailInfo>();
                                        }

                                        AdjustmentDetailInfo adjDetailInfo = new AdjustmentDetailInfo();
                                        adjDetailInfo.SkuID = pickInfo.SkuID;
                                        adjDetailInfo.OwnerID = pickInfo.OwnerID;
                                        adjDetailInfo.PackID = pickInfo.PackID;
                                        adjDetailInfo.UomID = pickInfo.UomID;
                                        adjDetailInfo.Loc = pickInfo.Loc;
                                        adjDetailInfo.Lot = pickInfo.Lot;
                                        adjDetailInfo.LpnID = pickInfo.LpnID;
                                        // The reversal is recorded as a negative adjustment
                                        // quantity, e.g. 5 becomes -5.
                                        adjDetailInfo.Qty = pickInfo.Qty * -1;
                                        adjDetailInfo.TransID = strTransID;
                                        adjDetailInfo.AdjustmentDate = DateTime.Now;
                                        adjDetailInfo.ReceiptID = pickInfo.OrderID;
                                        adjDetailInfo.ReceiptLineID = pickInfo.OrderLineID;
                                        adjDetailInfo.ReferenceID = pickInfo.PickDetailID; 
                                        adjDetailInfo.Remark = "";
                                        adjDetailInfo.ReasonCode = AdjReasonCode.UnShipping;

                                        tempAdjInfo.AdjustmentDetail.Add(adjDetailInfo);
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                // First pick for this order: the header starts a new detail list
                                // and is added to the collection.
                                adjInfo.AdjustmentDetail = new List<AdjustmentDetailInfo>();

                                AdjustmentDetailInfo adjDetailInfo = new AdjustmentDetailInfo();
                                adjDetailInfo.SkuID = pickInfo.SkuID;
                                adjDetailInfo.OwnerID = pickInfo.OwnerID;
                                adjDetailInfo.PackID = pickInfo.PackID;
                                adjDetailInfo.UomID = pickInfo.UomID;
                                adjDetailInfo.Loc = pickInfo.Loc;
                                adjDetailInfo.Lot = pickInfo.Lot;
                                adjDetailInfo.LpnID = pickInfo.LpnID;
                                adjDetailInfo.Qty = pickInfo.Qty * -1;
                                adjDetailInfo.TransID = strTransID;
                                adjDetailInfo.ReceiptID = pickInfo.OrderID;
                                adjDetailInfo.ReceiptLineID = pickInfo.OrderLineID;
                                adjDetailInfo.ReferenceID = pickInfo.PickDetailID;
                                adjDetailInfo.Remark = "";
                                adjDetailInfo.ReasonCode = AdjReasonCode.UnShipping;

                                adjInfo.AdjustmentDetail.Add(adjDetailInfo);

                                adjInfos.Add(adjInfo);
                            }

                            //invlot unshippedQty
                            InvLotInfo invLotInfo = new InvLotInfo();
                            invLotInfo.Lot = pickInfo.Lot;
                            invLotInfo.UpdatedBy = pubParasInfo.UserID;
                            invLotInfo.Qty = pickInfo.Qty;
                            // The UnShippedQtyToPicked update type tells the lot update to move
                            // the quantity back to picked rather than just unshipping it.
                            invLotDA.UpdateInvLot(database, dbtran, invLotInfo, InvLotUpdateType.UnShippedQtyToPicked, whloginID);

                            //invlotloclpn unshippedQty
                            InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                            invLotLocLpnInfo.Lot = pickInfo.Lot;
                            // The location row is keyed on ToLoc, where the picked goods were
                            // taken, unlike the Loc used when the pick is removed.
                            invLotLocLpnInfo.Loc = pickInfo.ToLoc;
                            invLotLocLpnInfo.LpnID = pickInfo.LpnID;
                            invLotLocLpnInfo.Qty = pickInfo.Qty;
                            invLotLocLpnInfo.UpdatedBy = pubParasInfo.UserID;
                            invLotLocLpnDA.UpdateInvLotLocLpn(database, dbtran, invLotLocLpnInfo, InvLotLocLpnUpdateType.UnShippedQtyToPicked, whloginID);

                            //invskuloc unshippedQty
                            InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                            // The SKU-location row also uses ToLoc, so it matches the lot,
                            // location and LPN row updated above.
                            invSkuLocInfo.Loc = pickInfo.ToLoc;
                            invSkuLocInfo.SkuID = pickInfo.SkuID;
                            invSkuLocInfo.OwnerID = pickInfo.OwnerID;
                            invSkuLocInfo.UpdatedBy = pubParasInfo.UserID;
                            invSkuLocInfo.Qty = pickInfo.Qty;
                            invSkuLocDA.UpdateInvSkuLoc(database, dbtran, invSkuLocInfo, InvSkuLocUpdateType.UnShippedQtyToPicked, whloginID);

                            //update lpn
                            LpnInfo lpnInfo = new LpnInfo();
                            // Only picks with an LPN touch the LPN, whose quantity is raised by
                            // the pick quantity when it exists.
                            if (!String.IsNullOrEmpty(pickInfo.LpnID))
                            {
                                lpnInfo = lpnDA.GetLpnByID(database, dbtran, pickInfo.LpnID, whloginID);
                                if (lpnInfo != null)
                                {
                                    lpnInfo.Qty = lpnInfo.Qty + pickInfo.Qty;
                                    lpnInfo.UpdatedBy = pubParasInfo.UserID;
                                    lpnDA.UpdateLpn(database, dbtran, lpnInfo, LpnUpdateType.Qty, whloginID);
                                }
                            }

                            //更新orderDetail状态 与 ShippedQty
                            OrderDetailInfo orderDetailInfo = orderDetailDA.GetOrderDetailByID(database, dbtran, pickInfo.OrderID, pickInfo.OrderLineID.ToString(), whloginID, pubParasInfo);
                            // Both in-memory changes feed the status calculation: e.g. ShippedQty
                            // 10 and PickedQty 0 with a pick of 4 become 6 and 4. The stored row
                            // is changed by the update below using the positive pick quantity and
                            // the UnShippedQtyToPicked type.
                            orderDetailInfo.ShippedQty -= pickInfo.Qty;
                            orderDetailInfo.PickedQty += pickInfo.Qty;
                            string orderDetailStatus = orderDetailBll.GetOrderDetailStatus(orderDetailInfo);
                            orderDetailDA.UpdateOrderDetailStatusAndQty(
                                database, dbtran,
                                pickInfo.OrderID, pickInfo.OrderLineID.ToString(),
                                orderDetailStatus, pickInfo.Qty,
                                pubParasInfo.UserID, OrderDetailUpdateType.UnShippedQtyToPicked,
                                whloginID);

                            // The sales order line is given the pick quantity as a negative value.
                            UpdateSalesOrderDetailStatusAndQty(database, dbtran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), orderDetailStatus,pickInfo.Qty * -1, whloginID, pubParasInfo);

                            //更新waveDetail的状态
                            waveDetailDA.UpdateWaveDetailStatusByOrderID(
                                database, dbtran,
                                pickInfo.OrderID,
                                orderDetailStatus,
                                pubParasInfo.UserID,
                                whloginID);

                            //更新Order状态
                            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(database, dbtran, pickInfo.OrderID, whloginID, pubParasInfo);
                            // Recomputed after the line update so the order status reflects the
                            // line moving back to picked; the same status is then used for the
                            // load details.
                            string orderStatus = orderBll.GetOrderStatus(database, dbtran, pickInfo.OrderID, whloginID, pubParasInfo);
                            ordersDA.UpdateOrdersStatus(database, dbtran, pickInfo.OrderID, orderStatus, pubParasInfo.UserID, whloginID);

                            UpdateSalesOrderStatus(database, dbtran, pickInfo.OrderID, whloginID, pubParasInfo);

                            //更新Wave状态
                            waveBll.UpdateWaveStatusByOrderID(database, dbtran, pickInfo.OrderID);

                            //更新loadDetail的状态
                            loadDetailDA.UpdateLoadDetailStatusByOrderID(database, dbtran, pickInfo.OrderID, orderStatus, pubParasInfo.UserID, whloginID);

                            //更新pickdetail状态
                            pickDetailDa.UpdatePickDetailStatus(database, dbtran, pickDetailID[i], PickDetailStatus.Picked, pubParasInfo.UserID, whloginID);

                            // Reversed IDs are appended with a trailing semicolon.
                            strMessage = strMessage + pickDetailID[i] + ";";
                        }
                    }
                }

                #region create adjustment info

                // Writes the adjustment documents once all picks are reversed, so each order gets
                // a single header.
                if (adjInfos.Count > 0)
                {
                    foreach (AdjustmentInfo adjItem in adjInfos)
                    {
                        AdjustmentInfo tempAdjInfo = adjItem;

                        string strAdjustmentID = string.Empty;
                        // Each header draws its own number from the ADJUSTMENT sequence inside the
                        // transaction.
                        strAdjustmentID = commonMethod.GenNextNumStr(database, dbtran, "ADJUSTMENT", whloginID);//生成调整单号
                        tempAdjInfo.AdjustmentID = strAdjustmentID;
                        tempAdjInfo.AdjustmentDate = DateTime.Now;

                        tempAdjInfo.IsActive = "Y";
                        tempAdjInfo.Remark = "";
                        tempAdjInfo.CreatedBy = pubParasInfo.UserID;
                        tempAdjInfo.UpdatedBy = tempAdjInfo.CreatedBy;

                        // 插入client端的table
                        adjustmentDA.InsertAdjustment(database, dbtran, tempAdjInfo, whloginID);

                        for (int i = 0; tempAdjInfo.AdjustmentDetail.Count > i; i++)
                        {
                            tempAdjInfo.AdjustmentDetail[i].AdjustmentID = strAdjustmentID;
                            tempAdjInfo.AdjustmentDetail[i].AdjustmentDate = DateTime.Now;
                            // Lines are numbered 10, 20, 30 and so on in the order the picks were
                            // collected.
                            tempAdjInfo.AdjustmentDetail[i].LineID = (i + 1) * 10;
                            tempAdjInfo.AdjustmentDetail[i].CreatedBy = tempAdjInfo.CreatedBy;
                            tempAdjInfo.AdjustmentDetail[i].UpdatedBy = tempAdjInfo.CreatedBy;
                            adjustmentDetailDA.InsertAdjustmentDetail(database, dbtran, tempAdjInfo.AdjustmentDetail[i], whloginID);
                        }
                    }
                }

                #endregion
                // Commit happens only after both inventory and adjustment writes succeed.
                dbtran.Commit();
            }
            catch (Exception ex)
            {
                // On any exception the whole batch is rolled back and the error goes to the common
                // handler; the connection is closed in finally.
                dbtran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WMS6);
            }
            finally
            {
                connection.Close();
            }

            return strMessage;
        }

        /// <summary>
        /// 根据orderID和orderLine取消Shipping
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <param name="LineID">订单Line(示例:"10,20,30,")</param>
        /// <returns>取消成功的ID</returns>
        public string CancelShippingByOrderIDOrderLineID(string orderID, List<string> LineID)
        {
            // Looks up shipped picks separately for each order line and cancels them one line at a
            // time.
            string strMessage = string.Empty;

            for (int i = 0; LineID.Count > i; i++)
            {
                // Only pick details in Shipped status for this order and line are returned. The
                // lookup runs without the transaction and uses the first warehouse entry.
                List<string> pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderLineID(orderID, LineID[i], PickDetailStatus.Shipped, dataBaseID[0]);

                // Each iteration overwrites strMessage, so the value returned is the one from the
                // call for the last line; an empty LineID list returns the empty string.
                strMessage = CancelShipping(pickDetailIDList);
            }

            return strMessage;
        }

        /// <summary>
        /// 根据orderID取消Shipping
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns>取消成功的ID</returns>
        public string CancelShippingByOrderID(List<string> orderID)
        {
            // Cancels shipped picks order by order, with each order's pick IDs passed to
            // CancelShipping in a separate call.
            string strMessage = string.Empty;

            for (int i = 0; orderID.Count > i; i++)
            {
                // Collects only pick details in Shipped status for the order, using the first
                // warehouse entry.
                List<string> pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderID(orderID[i], PickDetailStatus.Shipped, dataBaseID[0]);

                CancelShipping(pickDetailIDList);
            }


            return strMessage;
        }
        #endregion

        #region 取消Shipped
        
        /// <summary>
        /// 取消shipping时的公共方法
        /// </summary>
        /// <param name="database">数据库实例</param>
        /// <param name="tran">事务</param>
        /// <param name="ht">Hashtable,key为orderID，value为PickDetailInfo</param>
        /// <param name="reciptBll">收货业务</param>
        /// <param name="createdBy">操作员</param>
        /// <param name="whLoginID">仓库</param>
        private void CreateASNByOrderIDCollection(DataBase database, DbTransaction tran, Hashtable ht, ReceiptBLL reciptBll, string createdBy, string whLoginID)
        {
            // A null or empty table means there is nothing to do. Each key is an order ID and each
            // value is expected to be that order's list of PickDetailInfo.
            if (ht != null && ht.Count > 0)
            {
                OrdersInfo ordersInfo;
                List<PickDetailInfo> ll;

                foreach (DictionaryEntry item in ht)
                {
                    //查询订单表，是否为调拨单
                    ordersInfo = ordersDA.GetOrdersByID(database, tran, item.Key.ToString(), whLoginID, pubParasInfo);
                    if (ordersInfo != null)
                    {
                        // Only transfer orders produce a receipt in the destination warehouse;
                        // other order types are passed over.
                        if (ordersInfo.Type == OrderTypes.Transfer)
                        {
                            // The as cast yields null for values of another type, and such
                            // entries, like empty lists, are skipped.
                            ll = item.Value as List<PickDetailInfo>;
                            if (ll != null && ll.Count > 0)
                            {

                                //查询在途表，是否存在ID
                                var intransit = inTransitDA.GetIntransitByOrderID(database, tran, item.Key.ToString(), whLoginID);

                                // Builds the receipt header and merged detail lines; that method
                                // returns a ReceiptInfo even when the order is null, so this check
                                // only matters for a null return.
                                ReceiptInfo receiptInfo = ChangeOrdersInfo2ReceiptInfo(database, tran, ordersInfo, ll, whLoginID);
                                if (receiptInfo != null)
                                {
                                    // CreatedBy on the header is replaced with the source
                                    // warehouse database ID.
                                    receiptInfo.CreatedBy = intransit.SrcWhDbID.ToString();

                                    // The destination warehouse ID is resolved to a list of
                                    // database IDs, and the first one is passed as the warehouse
                                    // for the receipt insert.
                                    List<string> desc = commonMethod.GetDataBaseID(database, tran, intransit.DestWhDbID.ToString());
                                    //是调拨单需要生成入库单ASN
                                    receiptInfo.IsTransfer = "Y";
                                    // The receipt is inserted within the caller's transaction and
                                    // flagged as a transfer; the ID returned by the insert is what
                                    // gets recorded on the in-transit row.
                                    string receiptID = reciptBll.InsertReceipt(database, tran, receiptInfo, desc[0]);

                                    // Receipt IDs are appended with a comma: with none recorded
                                    // the value is "R2"; with "R1" already present it becomes
                                    // "R1,R2".
                                    string receiptIDValue = string.IsNullOrEmpty(intransit.ReceiptID) ? receiptID : intransit.ReceiptID + "," + receiptID;

                                    // Saves the combined receipt list on the in-transit row,
                                    // keeping that row's UpdatedBy.
                                    inTransitDA.UpdateReceiptIDByIntransitID(database, tran, intransit.IntransitID, receiptIDValue, intransit.UpdatedBy, whLoginID);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过出库单和出库明细生成相应的入库单信息
        /// </summary>
        /// <param name="dataBase">数据库实例</param>
        /// <param name="tran">事务</param>
        /// <param name="ordersInfo">出库单</param>
        /// <param name="pickDetailInfos">出库明细</param>
        /// <param name="whLoginID">仓库</param>
        /// <returns>入库单</returns>
        private ReceiptInfo ChangeOrdersInfo2ReceiptInfo(DataBase dataBase, DbTransaction tran, OrdersInfo ordersInfo, List<PickDetailInfo> pickDetailInfos, string whLoginID)
        {
            // An empty ReceiptInfo is returned when ordersInfo is null, so callers get an object
            // either way.
            ReceiptInfo receiptInfo = new ReceiptInfo();
            List<ReceiptDetailInfo> receiptDetailInfo = null;
            if (ordersInfo != null)
            {
                // The receipt number comes from the RECEIPT sequence of the destination warehouse,
                // taken from the first database ID resolved from DestWhDbID.
                List<string> dataBaseId = commonMethod.GetDataBaseID(dataBase, tran, ordersInfo.DestWhDbID);
                string strReceiptID = commonMethod.GenNextNumStr(dataBase, tran, "RECEIPT", dataBaseId[0]);//生成入库单号

                receiptInfo.ReceiptID = strReceiptID;
                receiptInfo.ReceiptType = ReceiptTypes.Transfer;
                receiptInfo.OwnerID = ordersInfo.OwnerID;
                receiptInfo.PoID = "";
                // The external references point back to the outbound order and its in-transit
                // record.
                receiptInfo.ExternalReceiptID = ordersInfo.OrderID;
                receiptInfo.ExternalReceiptId2 = ordersInfo.IntransitID;
                // The expected receipt date is the order's actual ship date, and the arrival date
                // below is its delivery date.
                receiptInfo.ExpectedReceiptDate = ordersInfo.ActualShipDate;
                receiptInfo.Status = ReceiptStatus.New;
                receiptInfo.LottableMatchRequired = "N";
                receiptInfo.IsPalletized = "N";
                receiptInfo.IsActive = "Y";
                receiptInfo.ArrivalDate = ordersInfo.DeliveryDate;//预计到货时间
                receiptInfo.CreatedBy = this.pubParasInfo.UserID;
                receiptInfo.UpdatedBy = this.pubParasInfo.UserID;

                //插入receipt明细表时使用的
                receiptDetailInfo = ChangePickDetail2ReciptiDetail(dataBase, tran, pickDetailInfos, strReceiptID, whLoginID,ordersInfo.DestWhDbID);

                // Details are attached only when at least one line was produced; otherwise
                // ReceiptDetailInfos is left as the new object has it.
                if (receiptDetailInfo != null && receiptDetailInfo.Count > 0)
                {
                    receiptInfo.ReceiptDetailInfos = receiptDetailInfo;
                }
            }

            return receiptInfo;
        }

        /// <summary>
        /// 封装出库单明细数据
        /// </summary>
        /// <param name="dataBase">数据库实例</param>
        /// <param name="tran">事务</param>
        /// <param name="pickDetailInfos">出库单明细</param>
        /// <param name="strRceiptID">入库单</param>
        /// <param name="whLoginID">仓库</param>
        /// <param name="destWhDbID">目标仓库</param>
        /// <returns>入库单明细</returns>
        private List<ReceiptDetailInfo> ChangePickDetail2ReciptiDetail(DataBase dataBase, DbTransaction tran, List<PickDetailInfo> pickDetailInfos, string strRceiptID, string whLoginID,string destWhDbID)
        {
            // A null or empty pick list yields an empty list rather than null.
            List<ReceiptDetailInfo> receiptDetailInfo = new List<ReceiptDetailInfo>();
            ReceiptDetailInfo tempReceiptDetailInfo = null;
            if (pickDetailInfos != null && pickDetailInfos.Count > 0)
            {
               // Picks are merged by lot only: e.g. two picks of lot L1 with quantities 5 and 3
               // and one of L2 with 2 give two entries, L1 with 8 and L2 with 2. The first pick of
               // each lot supplies the SKU, owner, pack and creator for its line.
               List<PickDetailInfo> ll=new List<PickDetailInfo>(); //合并出库单

               //合并生成入库单
                for (int i = 0; i < pickDetailInfos.Count; i++)
               {
                   bool isFlag = false;
                   // Linear search through the merged list; a match adds the quantity and stops
                   // searching.
                   for(int j=0;j<ll.Count;j++)
                   {
                       if(pickDetailInfos[i].Lot==ll[j].Lot)
                       {
                           ll[j].Qty += pickDetailInfos[i].Qty;
                           isFlag = true;
                           break;
                       }
                   }

                   if(!isFlag)
                   {
                       ll.Add(pickDetailInfos[i]);
                   }
               }

                // Each merged lot becomes one receipt line.
                for (int i = 0; i < ll.Count; i++)
                {
                    tempReceiptDetailInfo = new ReceiptDetailInfo();
                    //packID和packUOM需要设置
                    tempReceiptDetailInfo.ReceiptID = strRceiptID;
                    // Receipt lines are numbered 10, 20, 30 in merged-list order.
                    tempReceiptDetailInfo.ReceiptLineID = (i + 1) * 10;
                    tempReceiptDetailInfo.OwnerID = ll[i].OwnerID;
                    tempReceiptDetailInfo.ExternReceiptID = "";
                    tempReceiptDetailInfo.ExternLineID = "";
                    tempReceiptDetailInfo.SkuID = ll[i].SkuID;//SKUID
                    tempReceiptDetailInfo.AltSkuID = "";
                    tempReceiptDetailInfo.LpnID = "";
                    // The expected quantity is the merged lot total; adjusted, rejected and
                    // received quantities all start at zero.
                    tempReceiptDetailInfo.ExpectedQty = ll[i].Qty; //预计收货量Qty
                    tempReceiptDetailInfo.AdjustedQty = 0.0M; //调整量为0
                    tempReceiptDetailInfo.RejectedQty = 0.0M; //拒收量为0
                    tempReceiptDetailInfo.ReceivedQty = 0.0M; //初始实收量为0

                    tempReceiptDetailInfo.PackID = ll[i].PackID; //packID
                    // The destination warehouse configuration is read again for every line, inside
                    // the transaction.
                    DbConfigInfo loginInfo = dbConfigDA.GetDbConfigByID(dataBase, tran, destWhDbID);
                    // The destination's DbLoginID followed by a dot goes where other calls pass
                    // whLoginID, so the SKU and its pack are read for the destination warehouse.
                    SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, tran, ll[i].OwnerID, ll[i].SkuID, loginInfo.DbLoginID + ".");
                    PackInfo packInfo = packDA.GetPackByID(dataBase, tran, skuInfo.PackID, loginInfo.DbLoginID + ".");
                    // The unit of measure is the first UOM of the SKU's pack from the destination
                    // side, while PackID above is copied from the pick.
                    tempReceiptDetailInfo.UomID = packInfo.PackUom1;
                    tempReceiptDetailInfo.SkuDescr = skuInfo.Descr;
                    tempReceiptDetailInfo.ToLoc = "";//赋SOReceipt的库位
                    tempReceiptDetailInfo.ConditionCode = "OK";
                    tempReceiptDetailInfo.Udf1 = "";
                    tempReceiptDetailInfo.Udf2 = "";
                    tempReceiptDetailInfo.Udf3 = "";
                    tempReceiptDetailInfo.Udf4 = "";
                    tempReceiptDetailInfo.Udf5 = "";
                    tempReceiptDetailInfo.Udf6 = "";
                    tempReceiptDetailInfo.Udf7 = "";
                    tempReceiptDetailInfo.Udf8 = "";
                    tempReceiptDetailInfo.Udf9 = "";
                    tempReceiptDetailInfo.Udf10 = "";

                    // Lot attributes are read from the source warehouse using the lot key; when
                    // found, all ten attributes plus dates, external lot and vendor are copied so
                    // the receipt carries the same lot data.
                    LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(dataBase, tran, ll[i].Lot, whLoginID);
                    if (lotAttributeInfo != null)
                    {
                        ReceiptLotInfo receiptLotInfo = new ReceiptLotInfo();
                        receiptLotInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
                        receiptLotInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
                        receiptLotInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
                        receiptLotInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
                        receiptLotInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
                        receiptLotInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
                        receiptLotInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
                        receiptLotInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
                        receiptLotInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
                        receiptLotInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
                        receiptLotInfo.ProduceDate = lotAttributeInfo.ProduceDate;
                        receiptLotInfo.ExpiryDate = lotAttributeInfo.ExpiryDate;
                        receiptLotInfo.ExternalLot = lotAttributeInfo.ExternalLot;
                        receiptLotInfo.VendorID = lotAttributeInfo.VendorID;
                        receiptLotInfo.ReceiptDate = lotAttributeInfo.ReceiptDate;

                        tempReceiptDetailInfo.ReceiptLot = receiptLotInfo;
                    }

                    tempReceiptDetailInfo.Status = ReceiptStatus.New;
                    tempReceiptDetailInfo.CaseCnt = 0M;
                    tempReceiptDetailInfo.InnerPack = 0M;
                    tempReceiptDetailInfo.Pallet = 0M;
                    tempReceiptDetailInfo.OtherUnit1 = 0F;
                    tempReceiptDetailInfo.OtherUnit2 = 0F;
                    tempReceiptDetailInfo.ExtendedPrice = 0F;
                    // Creator and updater of each line come from the merged pick, unlike the
                    // header, which uses the current user.
                    tempReceiptDetailInfo.CreatedBy = ll[i].CreatedBy;
                    tempReceiptDetailInfo.UpdatedBy = ll[i].UpdatedBy;
                    tempReceiptDetailInfo.Cube = 0F;
                    tempReceiptDetailInfo.GrossWgt = 0F;
                    tempReceiptDetailInfo.NetWgt = 0F;

                    // Unit price and PO reference are looked up by lot in the source warehouse;
                    // only the first row of the first table is used.
                    DataSet ds = ordersDA.GetUnitPriceAndPoIDByLot4Shipping(dataBase, tran, ll[i].Lot, whLoginID);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // An empty UNIT_PRICE is read as 0. The extended price is unit price times
                        // expected quantity, e.g. 2.5 times 8 gives 20.
                        tempReceiptDetailInfo.UnitPrice = float.Parse(String.IsNullOrEmpty(ds.Tables[0].Rows[0]["UNIT_PRICE"].ToString()) ? "0" : ds.Tables[0].Rows[0]["UNIT_PRICE"].ToString());
                        tempReceiptDetailInfo.ExtendedPrice = tempReceiptDetailInfo.UnitPrice * Convert.ToSingle(tempReceiptDetailInfo.ExpectedQty);
                        tempReceiptDetailInfo.PoID = ds.Tables[0].Rows[0]["PO_ID"].ToString();
                        // An empty PO_LINE_ID becomes 0.
                        tempReceiptDetailInfo.PoLineID = int.Parse(String.IsNullOrEmpty(ds.Tables[0].Rows[0]["PO_LINE_ID"].ToString()) ? "0" : ds.Tables[0].Rows[0]["PO_LINE_ID"].ToString());
                    }
                    else
                    {
                        tempReceiptDetailInfo.UnitPrice = 0F;
                        tempReceiptDetailInfo.ExtendedPrice = 0F;
                        tempReceiptDetailInfo.PoID = "";
                        tempReceiptDetailInfo.PoLineID = 0;
                    }

                    // The effective date is the time the line is built, and QC is not required.
                    tempReceiptDetailInfo.EffectiveDate = DateTime.Now;
                    tempReceiptDetailInfo.QcRequired = "N";

                    receiptDetailInfo.Add(tempReceiptDetailInfo);
                }
            }

            return receiptDetailInfo;
        }
        #endregion
    }
}
