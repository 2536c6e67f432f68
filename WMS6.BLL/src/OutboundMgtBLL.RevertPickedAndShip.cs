/*
 * Corrects outbound orders after picking: it rewrites actual ship dates, reverts picked pick
 * details to New, confirms shipment of picked stock, and routes shipping cancellation. Every
 * public method here reads the warehouse login ID from dataBaseID[0] and takes the user from
 * pubParasInfo. Each method that writes opens its own DataBase connection and one transaction,
 * sends every data-access call through it, commits once at the end, and on an exception rolls back
 * and hands the error to CommonErrorHandler. Quantities change on the pick detail, inventory
 * tables, order lines, orders, waves and sales orders in a fixed per-pick order, and order and
 * line statuses are worked out from in-memory copies of the adjusted order lines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
namespace WMS6.BLL
{
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// 按OrderID修改ActualShipDate 
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="actualShipDate"></param>
        /// <returns></returns>
        public string UpateActualShipDateByOrderID(string orderID, string actualShipDate)
        {
            // The result stays empty unless the whole update commits; it is also empty when the
            // order has no pick details.
            string result = string.Empty;
            string whLoginID = dataBaseID[0];
            // Pick details are read before the connection and transaction below are opened, so
            // this read is not part of the transaction.
            List<PickDetailInfo> pickDetail = pickDetailDa.GetPickDetailByOrderID(orderID, dataBaseID[0], pubParasInfo);
            if (pickDetail != null && pickDetail.Count > 0)
            {
                DataBase dataBase = new DataBase();
                DbConnection conn = dataBase.connection;
                conn.Open();
                DbTransaction tran = conn.BeginTransaction();
                try
                {
                    List<string> lineID = new List<string>();
                    for (int i = 0; i < pickDetail.Count; i++)
                    {
                        // Only shipped pick details are re-dated. Other statuses are skipped and
                        // add nothing to the set of lines to update.
                        if (pickDetail[i].Status == OrderStatus.Shipped)
                        {
                            //修改invTrans
                            invTransDA.UpdateTransCreatedDateByDocID(dataBase, tran, pickDetail[i].PickDetailID,
                               TransType.Shipment, TransSourceType.PickingUpdate, pubParasInfo.UserID, actualShipDate, whLoginID);

                            pickDetailDa.UpdatePickDetailUpdateDateByPickDetailID(dataBase, tran, pickDetail[i].PickDetailID,
                                actualShipDate, pubParasInfo.UserID, whLoginID);

                            if (!lineID.Contains(pickDetail[i].OrderLineID.ToString()))
                            {
                                lineID.Add(pickDetail[i].OrderLineID.ToString());
                            }
                        }
                    }
                    // lineID is never null here; the count check skips the line updates when no
                    // pick detail was shipped.
                    if (lineID != null && lineID.Count > 0)
                    {
                        for (int i = 0; i < lineID.Count; i++)
                        {
                            orderDetailDA.UpdateOrderDetailActualShipDateByOrderID(dataBase, tran, orderID, lineID[i],
                                actualShipDate, pubParasInfo.UserID, whLoginID);
                        }
                    }
                    // The order header date is written even when no pick detail was shipped,
                    // provided the order had any pick details at all.
                    ordersDA.UpdateOrderActualShipDateByOrderID(dataBase, tran, orderID, actualShipDate,
                        pubParasInfo.UserID, whLoginID);

                    tran.Commit();
                    // The order ID is returned as the success marker only after the commit.
                    result = orderID;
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
            }
            return result;
        }
        /// <summary>
        /// Re-dates the shipment like the overload above but only for the given order lines, and
        /// returns the re-dated line IDs joined by commas in place of the order ID.
        /// </summary>
        public string UpateActualShipDateByOrderID(string orderID, List<string> LineID, string actualShipDate)
        {
            string result = string.Empty;
            string whLoginID = dataBaseID[0];
            // With a null or empty line list nothing is read or written, and an empty string is
            // returned.
            if (LineID != null && LineID.Count > 0)
            {
                // Builds an IN filter on the order line ID. Single quotes are doubled, and a null
                // entry becomes an empty quoted value. For lines "1" and "2" the result is " AND
                // PD.ORDER_LINE_ID IN('1','2') ".
                string _lineWhere = " AND PD.ORDER_LINE_ID IN(";
                for (int j = 0; j < LineID.Count; j++)
                {
                    _lineWhere += "'" + (LineID[j] ?? string.Empty).Replace("'", "''") + "',";
                }
                // Drops the trailing comma left by the loop before closing the parenthesis.
                _lineWhere = _lineWhere.Substring(0, _lineWhere.Length - 1) + ") ";
                // This overload of the pick detail read takes the extra filter string ahead of the
                // warehouse ID.
                List<PickDetailInfo> pickDetail = pickDetailDa.GetPickDetailByOrderID(orderID, _lineWhere, whLoginID, pubParasInfo);
                if (pickDetail != null && pickDetail.Count > 0)
                {
                    DataBase dataBase = new DataBase();
                    DbConnection conn = dataBase.connection;
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        List<string> lineIDNew = new List<string>();
                        for (int i = 0; i < pickDetail.Count; i++)
                        {
                            // As in the overload above, only shipped pick details move the date,
                            // and their line IDs are gathered without duplicates.
                            if (pickDetail[i].Status == OrderStatus.Shipped)
                            {
                                //修改invTrans
                                invTransDA.UpdateTransCreatedDateByDocID(dataBase, tran, pickDetail[i].PickDetailID,
                                   TransType.Shipment, TransSourceType.PickingUpdate, pubParasInfo.UserID, actualShipDate, whLoginID);

                                pickDetailDa.UpdatePickDetailUpdateDateByPickDetailID(dataBase, tran, pickDetail[i].PickDetailID,
                                    actualShipDate, pubParasInfo.UserID, whLoginID);

                                if (!lineIDNew.Contains(pickDetail[i].OrderLineID.ToString()))
                                {
                                    lineIDNew.Add(pickDetail[i].OrderLineID.ToString());
                                }
                            }
                        }
                        if (lineIDNew != null && lineIDNew.Count > 0)
                        {
                            for (int i = 0; i < lineIDNew.Count; i++)
                            {
                                orderDetailDA.UpdateOrderDetailActualShipDateByOrderID(dataBase, tran, orderID, lineIDNew[i],
                                    actualShipDate, pubParasInfo.UserID, whLoginID);
                                // Each updated line ID is appended with a trailing comma, which
                                // the return statement removes.
                                result += lineIDNew[i] + ",";
                            }
                        }
                        ordersDA.UpdateOrderActualShipDateByOrderID(dataBase, tran, orderID, actualShipDate,
                            pubParasInfo.UserID, whLoginID);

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
                }
            }
            // For lines "1" and "2", result is "1,2," and the method returns "1,2". An empty
            // result returns "".
            return string.IsNullOrEmpty(result) ? "" : result.Substring(0, result.Length - 1);
        }
        /// <summary>
        /// 撤销PK
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <returns></returns>
        public string RevertPicked(List<string> pickDetailID, string updateBy)
        {
            // The helper BLL objects share this instance's pubParasInfo. They are used for status
            // calculation and for move and wave updates inside the transaction.
            OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
            OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
            InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL(pubParasInfo);
            WaveBLL waveBll = new WaveBLL(pubParasInfo);
            string result = string.Empty;

            string whLoginID = dataBaseID[0];
            // One transaction covers the whole list, so a failure on any pick detail rolls back
            // every reversal made earlier in the same call.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                for (int i = 0; i < pickDetailID.Count; i++)
                {
                    //获取pickDetailInfo
                    PickDetailInfo pickDetailInfo = pickDetailDa.GetPickDetailByID(dataBase, tran, pickDetailID[i], whLoginID, pubParasInfo);

                    // Only Picked pick details are reverted. Any other status is skipped silently
                    // and left out of the returned ID list.
                    if (pickDetailInfo.Status == PickDetailStatus.Picked)
                    {
                        // The order's lines are read again for each pick detail through the
                        // transaction. The matching line is adjusted only in memory so the status
                        // helpers below see the quantities after reversal.
                        List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(
                            dataBase, tran, pickDetailInfo.OrderID, whLoginID, pubParasInfo);
                        OrderDetailInfo orderDetail = null;
                        //修改订单
                        for (int j = 0; j < orderDetailList.Count; j++)
                        {
                            if (orderDetailList[j].LineID == pickDetailInfo.OrderLineID)
                            {
                                // Moves the pick quantity from picked back to allocated on the
                                // in-memory line. For example, picked 10, allocated 0 and pick
                                // quantity 4 give picked 6 and allocated 4.
                                orderDetailList[j].PickedQty -= pickDetailInfo.Qty;
                                orderDetailList[j].AllocatedQty += pickDetailInfo.Qty;
                                orderDetail = orderDetailList[j];
                                break;
                            }
                        }

                        //插入Revert PK的Tasks

                        this.InsertRevertPickTasks(dataBase, tran, pickDetailInfo, pubParasInfo.UserID, whLoginID);

                        //修改pickDetail
                        pickDetailDa.UpdatePickDetailStatusAndPickToLoc(dataBase, tran, pickDetailID[i],
                            PickDetailStatus.New, pickDetailInfo.ToLoc, updateBy, whLoginID);

                        //修改invLot
                        InvLotInfo invLotInfo = new InvLotInfo();
                        invLotInfo.Lot = pickDetailInfo.Lot;
                        invLotInfo.UpdatedBy = updateBy;
                        // The lot's picked quantity is given as the negated pick quantity, and the
                        // picked weights are passed as zero.
                        invLotInfo.PickedQty = pickDetailInfo.Qty * -1;
                        invLotInfo.PickedGrossWgt = 0;
                        invLotInfo.PickedNetWgt = 0;

                        invLotDA.UpdateInvLot(dataBase, tran, invLotInfo, InvLotUpdateType.PickedQtyWgt, whLoginID);

                        //修改invMoves
                        InvMovesInfo invMovesInfo = new InvMovesInfo();
                        // The move record runs from the pick-to location back to the source
                        // location, with the same lot, LPN, owner and SKU on both ends.
                        invMovesInfo.FromLoc = pickDetailInfo.ToLoc;
                        invMovesInfo.FromLot = pickDetailInfo.Lot;
                        invMovesInfo.FromLpn = pickDetailInfo.LpnID;
                        invMovesInfo.FromOwnerID = pickDetailInfo.OwnerID;
                        invMovesInfo.FromSkuID = pickDetailInfo.SkuID;
                        invMovesInfo.MoveQty = pickDetailInfo.Qty;
                        invMovesInfo.FromMoveQty = pickDetailInfo.Qty;
                        invMovesInfo.PackID = pickDetailInfo.PackID;
                        invMovesInfo.ToLoc = pickDetailInfo.Loc;
                        invMovesInfo.ToLot = pickDetailInfo.Lot;
                        invMovesInfo.ToLpn = pickDetailInfo.LpnID;
                        invMovesInfo.ToOwnerID = pickDetailInfo.OwnerID;
                        invMovesInfo.ToSkuID = pickDetailInfo.SkuID;
                        invMovesInfo.UomID = pickDetailInfo.UomID;
                        invMovesInfo.UpdatedBy = updateBy;
                        // Applies the move to the lot, location and LPN level with the move type.
                        // The same invMovesInfo is reused for the SKU and location move further
                        // down.
                        inventoryMgtBLL.UpdateInvLotLocLpn4Moves(dataBase, tran, invMovesInfo, InvMoveType.Move, whLoginID);

                        //修改invLotLocLPN
                        InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();

                        invLotLocLpnInfo.Lot = pickDetailInfo.Lot;
                        invLotLocLpnInfo.Loc = pickDetailInfo.Loc;
                        invLotLocLpnInfo.LpnID = pickDetailInfo.LpnID;
                        // At the source location the allocated quantity is sent as the negated
                        // pick quantity. How it is applied depends on the FromLocAllocatedQty
                        // update type.
                        invLotLocLpnInfo.AllocatedQty = pickDetailInfo.Qty * -1;
                        invLotLocLpnInfo.UpdatedBy = updateBy;
                        invLotLocLpnDA.UpdateInvLotLocLpn(dataBase, tran, invLotLocLpnInfo,
                            InvLotLocLpnUpdateType.FromLocAllocatedQty, whLoginID);

                        //修改invLotLocLPN
                        invLotLocLpnInfo.Loc = pickDetailInfo.ToLoc;
                        // The same object is reused with the location switched to ToLoc. It still
                        // carries the AllocatedQty set above, and the ToLocPickedQty update type
                        // picks the field used.
                        invLotLocLpnInfo.PickedQty = pickDetailInfo.Qty * -1;
                        invLotLocLpnDA.UpdateInvLotLocLpn(dataBase, tran, invLotLocLpnInfo,
                            InvLotLocLpnUpdateType.ToLocPickedQty, whLoginID);

                        //修改invSkuLoc
                        inventoryMgtBLL.UpdateInvSkuLoc4Moves(dataBase, tran, invMovesInfo, InvMoveType.Move, whLoginID);

                        //修改invSkuLoc
                        InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();

                        // SKU and location totals are adjusted in the same two steps as the lot,
                        // location and LPN rows: allocated at the source location, then picked at
                        // the pick-to location.
                        invSkuLocInfo.Loc = pickDetailInfo.Loc;
                        invSkuLocInfo.SkuID = pickDetailInfo.SkuID;
                        invSkuLocInfo.OwnerID = pickDetailInfo.OwnerID;
                        invSkuLocInfo.UpdatedBy = updateBy;
                        invSkuLocInfo.AllocatedQty = pickDetailInfo.Qty * -1;

                        invSkuLocDA.UpdateInvSkuLoc(dataBase, tran, invSkuLocInfo,
                            InvSkuLocUpdateType.FromLocAllocatedQty, whLoginID);

                        //修改invSkuLoc
                        invSkuLocInfo.Loc = pickDetailInfo.ToLoc;
                        invSkuLocInfo.PickedQty = pickDetailInfo.Qty * -1;

                        invSkuLocDA.UpdateInvSkuLoc(dataBase, tran, invSkuLocInfo,
                            InvSkuLocUpdateType.ToLocPickedQty, whLoginID);

                        //修改orderDetail
                        string status = orderDetailBLL.GetOrderDetailStatus(orderDetail);
                        orderDetailDA.UpdateOrderDetailStatusAndQty(dataBase, tran, pickDetailInfo.OrderID,
                            pickDetailInfo.OrderLineID.ToString(), status, pickDetailInfo.Qty * -1,
                            updateBy, OrderDetailUpdateType.PickedQty, whLoginID);

                        //修改orders
                        string ordersStatus = ordersBLL.GetOrderStatus(orderDetailList);
                        ordersDA.UpdateOrdersStatus(dataBase, tran, pickDetailInfo.OrderID, ordersStatus, updateBy, whLoginID);

                        //修改waveDetai
                        waveDetailDA.UpdateWaveDetailStatusByOrderID(dataBase, tran, pickDetailInfo.OrderID, ordersStatus, updateBy, whLoginID);
                        //修改wave
                        waveBll.UpdateWaveStatusByOrderID(dataBase, tran, pickDetailInfo.OrderID);

                        //更新SalesOrderdeatil
                        OrdersInfo salesOrders = UpdateSalesOrderDetailStatusAndQty(dataBase, tran, pickDetailInfo.OrderID,
                           pickDetailInfo.OrderLineID.ToString(), status, 0, whLoginID, pubParasInfo);

                        //更新SalesOrders
                        UpdateSalesOrderStatus(dataBase, tran, salesOrders.OrderID, whLoginID, pubParasInfo);
                        // Each ID is appended only after all its updates succeed. The trailing
                        // comma is removed on return.
                        result += pickDetailID[i] + ",";
                    }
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

            // Returns the reverted pick detail IDs joined by commas, or "" when none was in Picked
            // status.
            return result.Length > 0 ? result.Substring(0, result.Length - 1) : "";
        }

        /// <summary>
        /// 反撤销PK并反Allocated
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <returns></returns>
        public string RevertPickedAllocated(List<string> pickDetailID)
        {
            // Reverts picking and then allocation for the same IDs. RevertPicked's return value is
            // not used, and only RevertAllocate's result is returned.
            string _result = string.Empty;
            try
            {
                //反撤销PK
                this.RevertPicked(pickDetailID, pubParasInfo.UserID);
                //反Allocated
                _result = this.RevertAllocate(pickDetailID, pubParasInfo.UserID);
            }
            catch (Exception ex)
            {
                // If either call throws, the exception message is returned in place of a result.
                _result = ex.Message;
            }
            return _result;
        }

        /// <summary>
        /// 插入撤销PK的tasks
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="pickDetailInfo"></param>
        /// <param name="updateBy"></param>
        /// <param name="whLoginID"></param>
        private void InsertRevertPickTasks(DataBase dataBase, DbTransaction tran, PickDetailInfo pickDetailInfo, string updateBy, string whLoginID)
        {
            // Builds a pending MV task that mirrors the pick in reverse: from the pick-to location
            // back to the original location, with the same LPN at both ends and the pick's
            // quantity, lot and UOM.
            TaskDetailInfo taskDetail = new TaskDetailInfo();
            // The task ID comes from the TASK_DETAIL number sequence. This call takes no
            // transaction, so the number is drawn apart from the caller's transaction.
            taskDetail.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL", whLoginID);
            taskDetail.TaskType = TaskType.MV;
            taskDetail.OwnerID = pickDetailInfo.OwnerID;
            taskDetail.SkuID = pickDetailInfo.SkuID;
            taskDetail.Lot = pickDetailInfo.Lot;
            taskDetail.UomID = pickDetailInfo.UomID;
            taskDetail.UomQty = pickDetailInfo.UomQty;
            taskDetail.Qty = pickDetailInfo.Qty;
            taskDetail.FromLoc = pickDetailInfo.ToLoc;
            taskDetail.LogicalFromLoc = pickDetailInfo.ToLoc;
            taskDetail.FromLpnID = pickDetailInfo.LpnID;
            taskDetail.ToLoc = pickDetailInfo.Loc;
            taskDetail.LogicalToLoc = pickDetailInfo.Loc;
            taskDetail.ToLpnID = pickDetailInfo.LpnID;
            taskDetail.CaseID = pickDetailInfo.CaseID;
            taskDetail.PickMethod = pickDetailInfo.PickMethod;
            taskDetail.Status = TaskStatus.Pending;
            taskDetail.StatusMsg = "";
            taskDetail.Priority = TaskPriority.five;
            taskDetail.SourcePriority = "";
            taskDetail.HoldID = "";
            taskDetail.UserID = "";
            taskDetail.UserPosition = "";
            taskDetail.UserIdOverride = "";
            // Start and end times are both set to the current time, and the free-text fields are
            // set to empty strings.
            taskDetail.StartTime = DateTime.Now;
            taskDetail.EndTime = DateTime.Now;
            taskDetail.SourceType = "";
            taskDetail.DocID = pickDetailInfo.OrderID;
            taskDetail.DocLineID = pickDetailInfo.OrderLineID;
            taskDetail.PickDetailID = pickDetailInfo.PickDetailID;
            taskDetail.OrderID = pickDetailInfo.OrderID;
            taskDetail.OrderLineID = pickDetailInfo.OrderLineID;
            taskDetail.ListID = "";
            taskDetail.WaveID = "";
            taskDetail.ReasonID = "";
            taskDetail.Message01 = "";
            taskDetail.Message02 = "";
            taskDetail.Message03 = "";
            taskDetail.FinalToLoc = "";
            taskDetail.FromTransID = "";
            taskDetail.CreatedBy = updateBy;
            taskDetail.UpdatedBy = updateBy;
            // The insert goes through the caller's transaction, so it is rolled back with the rest
            // of a failed reversal.
            taskDetailDa.InsertTaskDetail(dataBase, tran, taskDetail, whLoginID);
        }

        /// <param name="pickDetailID"></param>
        /// <param name="shippDate">如果出货时间为空，则不修改</param>
        /// <param name="updateBy"></param>
        /// <returns></returns>
        public string ConfirmShipped(List<string> pickDetailID, string shippDate, string updateBy)
        {
            // result is never changed.
            int result = 0;
            // Collects distinct in-transit header IDs touched by the shipment. Their statuses are
            // refreshed after the transaction ends.
            List<string> intransitIDs = new List<string>();
            OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
            OrdersBLL ordersBLL = new OrdersBLL(pubParasInfo);
            IntransitDetailBLL inTransitDetailBLL = new IntransitDetailBLL(pubParasInfo);
            IntransitBLL inTransitBLL = new IntransitBLL(pubParasInfo);
            WaveBLL waveBll = new WaveBLL(pubParasInfo);
            ReceiptBLL receiptBLL = new ReceiptBLL(pubParasInfo);

            // orderDetailList is never filled; the per-pick line list tempList is used instead.
            List<OrderDetailInfo> orderDetailList = new List<OrderDetailInfo>();


            string whLoginID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                //记录orderID
                Hashtable orderHash = new Hashtable();
                for (int i = 0; i < pickDetailID.Count; i++)
                {
                    //获取pickDetailInfo
                    PickDetailInfo pickDetailInfo = pickDetailDa.GetPickDetailByID(dataBase, tran, pickDetailID[i], whLoginID, pubParasInfo);
                    // The order header is read to supply its requested ship date when a setting
                    // calls for it.
                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(dataBase, tran, pickDetailInfo.OrderID, whLoginID, pubParasInfo);

                    // The ship-date settings are read again for every pick detail, and shippDate
                    // is overwritten in place. Later pick details in the same call therefore start
                    // from the value resolved for earlier ones.
                    SysSettingInfo sysSettingInfoAllowChange = sysSettingDA.GetSysSettingByID(@"AllowChangeActualShipDate", whLoginID, pubParasInfo);
                    SysSettingInfo sysSettingInfoActualDate;
                    if (sysSettingInfoAllowChange != null)
                    {
                        // With AllowChangeActualShipDate present, a non-blank caller date is kept
                        // unless the setting is "N". Otherwise ActualShipDateSameAsRequest
                        // decides: "Y" uses the order's requested ship date, and any other value
                        // uses the current time.
                        if (sysSettingInfoAllowChange.Value == "N" || string.IsNullOrEmpty(shippDate))
                        {
                            sysSettingInfoActualDate = sysSettingDA.GetSysSettingByID(@"ActualShipDateSameAsRequest", whLoginID, pubParasInfo);
                            if (sysSettingInfoActualDate != null)
                            {
                                if (sysSettingInfoActualDate.Value == "Y")
                                {
                                    shippDate = ordersInfo.RequestedShipDate.ToString();
                                }
                                else
                                {
                                    shippDate = DateTime.Now.ToString();
                                }
                            }
                        }
                    }
                    else
                    {
                        // With AllowChangeActualShipDate missing, the caller's date is always
                        // replaced: the requested ship date when ActualShipDateSameAsRequest is
                        // "Y", otherwise the current time.
                        sysSettingInfoActualDate = sysSettingDA.GetSysSettingByID(@"ActualShipDateSameAsRequest", whLoginID, pubParasInfo);
                        if (sysSettingInfoActualDate != null)
                        {
                            if (sysSettingInfoActualDate.Value == "Y")
                            {
                                shippDate = ordersInfo.RequestedShipDate.ToString();
                            }
                            else
                            {
                                shippDate = DateTime.Now.ToString();
                            }
                        }
                        else
                        {
                            shippDate = DateTime.Now.ToString();
                        }
                    }

                    // The shelf-life check runs only when DeliveryTimeCheckTheShelfLife is "Y" and
                    // the SKU's ShelfLifeIndicator is "Y". Failing it throws, which rolls back the
                    // whole batch.
                    SysSettingInfo sysSettingInfoDeliveryTime = sysSettingDA.GetSysSettingByID(@"DeliveryTimeCheckTheShelfLife", whLoginID, pubParasInfo);
                    if (sysSettingInfoDeliveryTime != null)
                    {
                        if (sysSettingInfoDeliveryTime.Value == "Y")
                        {
                            SkuInfo skuInfo = skuDA.GetSkuByID(dataBase, tran, pickDetailInfo.OwnerID, pickDetailInfo.SkuID, whLoginID);
                            LotAttributeInfo lotInfo = lotAttributeDA.GetLotAttributeByID(dataBase, tran,
                                pickDetailInfo.Lot, whLoginID);
                            if (skuInfo.ShelfLifeIndicator == "Y")
                            {
                                // shippDate is a local date-time string here, set from a setting,
                                // the requested ship date, the current time or the caller; it can
                                // still be blank when AllowChangeActualShipDate exists and
                                // ActualShipDateSameAsRequest is missing, and then the check uses
                                // the current time.
                                DateTime shipDate = string.IsNullOrEmpty(shippDate) ? DateTime.Now : DateTime.Parse(shippDate);
                                // For code type "E", the ship date plus ShelfLife days must not
                                // pass the lot's expiry date. For example, shipping on day 1 with
                                // ShelfLife 30 against expiry on day 20 gives day 31 > day 20, so
                                // it fails.
                                if (skuInfo.ShelfLifeCodeType.ToUpper() == "E")
                                {
                                    // A default DateTime expiry is treated as unset, and the check
                                    // is skipped.
                                    if (!string.IsNullOrEmpty(lotInfo.ExpiryDate.ToString()) && lotInfo.ExpiryDate != new DateTime())
                                    {
                                        if (shipDate.AddDays((double)skuInfo.ShelfLife) > lotInfo.ExpiryDate)
                                        {
                                            throw new Exception("出库保质期不满足!");
                                        }
                                    }
                                }
                                else
                                {
                                    // A default DateTime produce date is treated as unset, and the
                                    // check is skipped.
                                    if (!string.IsNullOrEmpty(lotInfo.ProduceDate.ToString()) && lotInfo.ProduceDate != new DateTime())
                                    {
                                        // For any code type other than "E" the rule is measured
                                        // from the produce date: produce date plus ShelfLife days
                                        // must not be earlier than the ship date. Example: produced
                                        // on day 1 with ShelfLife 10 and shipped on day 12 gives
                                        // day 11 < day 12, so it fails.
                                        if (lotInfo.ProduceDate.AddDays((double)skuInfo.ShelfLife) < shipDate)
                                        {
                                            throw new Exception("出库保质期不满足!");
                                        }
                                    }
                                }
                            }

                        }
                    }


                    // The matching line is adjusted in memory, moving the pick quantity from
                    // picked to shipped, so the line and order statuses below reflect the
                    // shipment.
                    List<OrderDetailInfo> tempList = orderDetailDA.GetOrderDetailListByOrderID(
                        dataBase, tran, pickDetailInfo.OrderID, whLoginID, pubParasInfo);
                    OrderDetailInfo orderDetail = null;
                    //修改订单
                    for (int j = 0; j < tempList.Count; j++)
                    {
                        if (tempList[j].LineID == pickDetailInfo.OrderLineID)
                        {
                            tempList[j].PickedQty -= pickDetailInfo.Qty;
                            tempList[j].ShippedQty += pickDetailInfo.Qty;
                            orderDetail = tempList[j];
                            break;
                        }
                    }
                    //修改pickDetail
                    pickDetailDa.UpdatePickDetailStatus(dataBase, tran, pickDetailID[i], PickDetailStatus.Shipped,
                        updateBy, whLoginID);

                    //修改invLot
                    InvLotInfo invLotInfo = new InvLotInfo();
                    invLotInfo.Lot = pickDetailInfo.Lot;
                    invLotInfo.UpdatedBy = updateBy;
                    // The lot, the location, lot and LPN row, and the SKU and location row are
                    // each updated with the positive pick quantity under the ShippedQty update
                    // type, all at the pick-to location.
                    invLotInfo.Qty = pickDetailInfo.Qty;

                    invLotDA.UpdateInvLot(dataBase, tran, invLotInfo, InvLotUpdateType.ShippedQty, whLoginID);
                    //修改invLotLocLpn
                    InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                    invLotLocLpnInfo.Lot = pickDetailInfo.Lot;
                    invLotLocLpnInfo.Loc = pickDetailInfo.ToLoc;
                    invLotLocLpnInfo.LpnID = pickDetailInfo.LpnID;
                    invLotLocLpnInfo.Qty = pickDetailInfo.Qty;
                    invLotLocLpnInfo.UpdatedBy = updateBy;
                    invLotLocLpnDA.UpdateInvLotLocLpn(dataBase, tran, invLotLocLpnInfo, InvLotLocLpnUpdateType.ShippedQty, whLoginID);

                    //修改invSkuLoc
                    InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                    invSkuLocInfo.Loc = pickDetailInfo.ToLoc;
                    invSkuLocInfo.SkuID = pickDetailInfo.SkuID;
                    invSkuLocInfo.OwnerID = pickDetailInfo.OwnerID;
                    invSkuLocInfo.UpdatedBy = updateBy;
                    invSkuLocInfo.Qty = pickDetailInfo.Qty;

                    invSkuLocDA.UpdateInvSkuLoc(dataBase, tran, invSkuLocInfo, InvSkuLocUpdateType.ShippedQty, whLoginID);

                    //修改LPN
                    LpnInfo lpnInfo = new LpnInfo();

                    // The LPN quantity is reduced only when the pick detail has an LPN ID and that
                    // LPN is found. For example, an LPN of 10 shipping a pick of 4 drops to 6.
                    if (!string.IsNullOrEmpty(pickDetailInfo.LpnID))
                    {
                        lpnInfo = lpnDA.GetLpnByID(dataBase, tran, pickDetailInfo.LpnID, whLoginID);

                        if (lpnInfo != null)
                        {
                            lpnInfo.Qty = lpnInfo.Qty - pickDetailInfo.Qty;
                            lpnInfo.UpdatedBy = pubParasInfo.UserID;

                            lpnDA.UpdateLpn(dataBase, tran, lpnInfo, LpnUpdateType.Qty, whLoginID);
                        }
                    }

                    //插入I/S和F/S
                    this.InsertConfirmPickedAndShippedTrans(dataBase, tran, pickDetailInfo, "Shipped", shippDate,
                        whLoginID);


                    //修改orderDetail
                    string status = orderDetailBLL.GetOrderDetailStatus(orderDetail);
                    orderDetailDA.UpdateOrderDetailStatusAndQty(dataBase, tran, pickDetailInfo.OrderID,
                        pickDetailInfo.OrderLineID.ToString(), status, pickDetailInfo.Qty,
                        updateBy, OrderDetailUpdateType.ShippedQty, whLoginID);
                    //修改orderdetail的actualShipDate

                    if (!string.IsNullOrEmpty(shippDate))
                    {
                        orderDetailDA.UpdateOrderDetailActualShipDateByOrderID(dataBase,
                            tran, pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(), shippDate, updateBy, whLoginID);
                    }

                    //修改orders
                    string ordersStatus = ordersBLL.GetOrderStatus(tempList);
                    ordersDA.UpdateOrdersStatus(dataBase, tran, pickDetailInfo.OrderID, ordersStatus, updateBy, whLoginID);

                    //修改waveDetail
                    waveDetailDA.UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(dataBase, tran,
                        pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(), status, pubParasInfo.UserID, whLoginID);
                    ordersDA.UpdateOrderActualShipDateByOrderID(dataBase,
                            tran, pickDetailInfo.OrderID, shippDate, updateBy, whLoginID);
                    //更新SalesOrderdeatil
                    OrdersInfo salesOrders = UpdateSalesOrderDetailStatusAndQty(dataBase, tran, pickDetailInfo.OrderID,
                           pickDetailInfo.OrderLineID.ToString(), status, pickDetailInfo.Qty, whLoginID, pubParasInfo);

                    //更新SalesOrders
                    UpdateSalesOrderStatus(dataBase, tran, salesOrders.OrderID, whLoginID, pubParasInfo);

                    //修改loadDetail
                    loadDetailDA.UpdateLoadDetailStatusByOrderID(dataBase, tran, pickDetailInfo.OrderID, ordersStatus,
                        pubParasInfo.UserID, whLoginID);
                    //更新InTransitDetail 
                    IntransitDetailInfo inTransitDetailInfo =
                        inTransitDetailDA.GetIntransitDetailByOrderID(dataBase, tran, pickDetailInfo.OrderID,
                        pickDetailInfo.OrderLineID.ToString(), whLoginID);
                    // Only lines linked to an in-transit detail with an ID are updated. The
                    // in-memory shipped quantity is raised first so the status helper sees the
                    // total after shipment.
                    if (inTransitDetailInfo != null && !string.IsNullOrEmpty(inTransitDetailInfo.IntransitID))
                    {
                        // Each in-transit header is recorded once for the status refresh after the
                        // transaction.
                        if (!intransitIDs.Contains(inTransitDetailInfo.IntransitID))
                        {
                            intransitIDs.Add(inTransitDetailInfo.IntransitID);
                        }
                        inTransitDetailInfo.ShippedQty += pickDetailInfo.Qty;
                        string inTransitDetailStatus = inTransitDetailBLL.GetIntransitDetailStatus(inTransitDetailInfo);
                        inTransitDetailDA.UpdateIntransitDetailQty(dataBase, tran, pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(),
                            IntransitUpdateType.ShippedQty, pickDetailInfo.Qty, inTransitDetailStatus, updateBy, whLoginID);

                    }


                    //修改waveDetailStatus
                    waveDetailDA.UpdateWaveDetailStatusByOrderID(dataBase, tran, pickDetailInfo.OrderID, ordersStatus, updateBy, whLoginID);
                    //修改waveStatus
                    waveBll.UpdateWaveStatusByOrderID(dataBase, tran, pickDetailInfo.OrderID);


                    // Groups the pick detail under its order. The first pick of an order creates
                    // the list, and later picks of the same order append to it.
                    if (orderHash.Contains(pickDetailInfo.OrderID))
                    {
                        List<PickDetailInfo> tempListPickDetail = orderHash[pickDetailInfo.OrderID] as List<PickDetailInfo>;
                        if (tempListPickDetail != null && tempListPickDetail.Count > 0)
                        {
                            tempListPickDetail.Add(pickDetailInfo);
                        }
                    }
                    else
                    {
                        List<PickDetailInfo> tempListPickDetail = new List<PickDetailInfo>();
                        tempListPickDetail.Add(pickDetailInfo);
                        orderHash.Add(pickDetailInfo.OrderID, tempListPickDetail);
                    }

                }
                //按Order生成ASN,每确认一次出货生成一个ASN
                if (orderHash != null && orderHash.Count > 0)
                {
                    this.CreateASNByOrderIDCollection(dataBase, tran, orderHash, receiptBLL, updateBy, whLoginID);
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
            //update InTransit Status 
            this.UpdateIntransitStatus(intransitIDs, inTransitBLL, updateBy, whLoginID);
            // result is never changed, so the caller gets "0" on success; a failed shipment is
            // rolled back and its exception is thrown to the caller.
            return result.ToString();

        }
        /// <summary>
        /// 取消出库
        /// </summary>
        /// <param name="pickDetailID"></param>
        /// <returns></returns>
        public string CancelShipping(List<string> pickDetailID)
        {

            // ShipmentReversalToPU chooses how a shipment is undone: "Y" reverses it to picking,
            // while any other value or a missing setting reverses it to the order.
            string Message = string.Empty;
            SysSettingInfo sysSettingInfoShipment =
                sysSettingDA.GetSysSettingByID("ShipmentReversalToPU", dataBaseID[0], pubParasInfo);
            if (sysSettingInfoShipment != null)
            {
                if (sysSettingInfoShipment.Value == "Y")
                {
                    Message = CancelShippingToPicking(pickDetailID);
                }
                else
                {
                    Message = CancelShippingToOrderNew(pickDetailID);
                }
            }
            else
            {
                Message = CancelShippingToOrderNew(pickDetailID);
            }
            // Returns whatever message the chosen reversal method produced.
            return Message;
        }
    }
}
