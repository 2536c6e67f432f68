/*
 * Carries outbound orders through the later stages of their life cycle: undoing preallocation,
 * confirming shipment, closing orders and nesting shipment containers. It also runs preallocate,
 * allocate, revert and release-task actions over many orders at once. The single-order methods do
 * the database work, sometimes one transaction per order line and sometimes one transaction for a
 * whole batch. The batch and wave methods look up order IDs, line IDs or pick detail IDs and call
 * those single-order methods in a loop. Each batch or wave method treats a non-empty string from
 * the callee as success and returns a comma-joined list of the IDs that succeeded. Most methods
 * catch errors, hand them to CommonErrorHandler and return whatever they had collected before the
 * error.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;

using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.IDAL;

using WMS6.DBUtility;

namespace WMS6.BLL
{
    public partial class OutboundMgtBLL
    {
        #region 出货单单行整行撤销预分配
        public string RevertPreAllocate(string orderID, List<string> orderLineID, string updatedBy)
        {
            string strReturn = string.Empty;
            string dbID = this.dataBaseID[0];
            try
            {
                // Shipped lines are filtered out. The IN list is built by hand from the line IDs
                // and appended to the detail query.
                string strCond = " AND OD.STATUS <> 'SHIPPED' AND OD.LINE_ID IN ('";
                if (orderLineID != null && orderLineID.Count > 0)
                {
                    for (int i = 0; i < orderLineID.Count; i++)
                    {
                        // Doubling single quotes keeps a quote inside a line ID from ending the
                        // SQL string literal.
                        strCond += (orderLineID[i] ?? string.Empty).Replace("'", "''") + "','";
                    }
                    // Removes the trailing ",'" left by the loop and closes the list. For example,
                    // lines "1" and "2" first give "IN ('1','2','", which becomes "IN ('1','2')".
                    strCond = strCond.Substring(0, strCond.Length - 2) + ")";
                }
                else
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F7100_010", pubParasInfo.UserLanguage);
                }

                List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(orderID, strCond, dbID, pubParasInfo);
                if (orderDetailList != null && orderDetailList.Count > 0)
                {
                    OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);
                    foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                    {
                        // Only lines that still hold a preallocated quantity are touched. Every
                        // other line is skipped and does not appear in the result.
                        if (orderDetailInfo.PreallocatedQty > 0)
                        {
                            DataBase db = new DataBase();
                            DbConnection conn = db.connection;
                            conn.Open();
                            DbTransaction tran = conn.BeginTransaction();
                            try
                            {
                                // RevertOrderDetailPreAllocate returns the quantity it released.
                                // Reducing the in-memory PreallocatedQty by that amount lets
                                // GetOrderDetailStatus compute the status from the quantities as
                                // they are after the revert.
                                decimal qty = RevertOrderDetailPreAllocate(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), dbID);
                                orderDetailInfo.PreallocatedQty -= qty;
                                string odStatus = orderDetailBLL.GetOrderDetailStatus(orderDetailInfo);
                                // The released quantity is passed negated, as a change to apply,
                                // together with the new status. The sales order detail then gets
                                // the same status with a zero quantity change.
                                orderDetailDA.UpdateOrderDetailStatusAndQty(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), odStatus,
                                    qty * -1, updatedBy, OrderDetailUpdateType.Status, dbID);
                                UpdateSalesOrderDetailStatusAndQty(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), odStatus, 0, dbID, pubParasInfo);
                                // Lines flagged "Y" as batched also have their wave detail row
                                // updated inside the same transaction.
                                if (orderDetailInfo.BatchFlag == "Y")
                                {
                                    waveDetailDA.UpdateWaveDetailStatusByOrderID(db, tran, orderID, orderDetailInfo.LineID.ToString(),
                                        orderDetailInfo.Status, updatedBy, dbID);
                                }
                                // The line ID is added before Commit. If Commit throws, the catch
                                // below rolls back, but the ID has already been added.
                                strReturn += orderDetailInfo.LineID.ToString() + ",";
                                tran.Commit();
                            }
                            catch
                            {
                                // The exception is swallowed here, so a failed line is simply
                                // skipped and the loop moves on to the next line.
                                tran.Rollback();
                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                    //出货单状态
                    OrdersBLL ordersBLL = new OrdersBLL();
                    // The order, sales order, wave detail and wave statuses are recomputed after
                    // all lines are processed, outside any transaction. This step runs whenever
                    // the detail query returned rows, even if no line was actually reverted.
                    string ordersStatus = ordersBLL.GetOrderStatus(orderID, dbID, pubParasInfo);
                    ordersDA.UpdateOrdersStatus(orderID, ordersStatus, updatedBy, dbID);
                    //销售订单状态
                    UpdateSalesOrderStatus(orderID, dbID, pubParasInfo);
                    //更新WaveDetail状态
                    waveDetailDA.UpdateWaveDetailStatusByOrderID(orderID, ordersStatus, updatedBy, dbID);
                    //更新Wave状态
                    WaveBLL waveBLL = new WaveBLL(pubParasInfo);
                    waveBLL.UpdateWaveStatusByOrderID(orderID);
                }
            }
            catch (Exception ex)
            {
                // Errors raised outside the per-line transactions are logged, not rethrown, and
                // the partial result is still returned.
                CommonErrorHandler.ErrorHandler(ex, LogType.PaiLie);
            }
            return strReturn;
        }  
	    #endregion

        #region 整单撤销预分配
        /// <summary>
        /// Reverts preallocation on every unshipped line of an order, using the same per-line
        /// transaction pattern as RevertPreAllocate. It then refreshes only the order and sales
        /// order statuses and does not touch the wave records. The result is the reverted line IDs,
        /// each followed by a comma.
        /// </summary>
        public string AutoRevertPreAllocate(string orderID, string updatedBy)
        {
            string strReturn = string.Empty;
            string dbID = this.dataBaseID[0];
            try
            {
                // No line filter is added, so every unshipped line of the order is a candidate.
                string strCond = " AND OD.STATUS <> 'Shipped' ";

                List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(orderID, strCond, dbID, pubParasInfo);
                if (orderDetailList != null && orderDetailList.Count > 0)
                {
                    OrderDetailBLL orderDetailBLL = new OrderDetailBLL(pubParasInfo);

                    foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                    {
                        // Each line with a preallocated quantity gets its own connection and
                        // transaction. A failing line is rolled back without affecting the lines
                        // that succeeded before it.
                        if (orderDetailInfo.PreallocatedQty > 0)
                        {
                            DataBase db = new DataBase();
                            DbConnection conn = db.connection;
                            conn.Open();
                            DbTransaction tran = conn.BeginTransaction();
                            try
                            {
                                decimal qty = RevertOrderDetailPreAllocate(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), dbID);
                                orderDetailInfo.PreallocatedQty -= qty;
                                string odStatus = orderDetailBLL.GetOrderDetailStatus(orderDetailInfo);
                                orderDetailDA.UpdateOrderDetailStatusAndQty(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), odStatus,
                                    qty * -1, updatedBy, OrderDetailUpdateType.Status, dbID);
                                UpdateSalesOrderDetailStatusAndQty(db, tran, orderDetailInfo.OrderID, orderDetailInfo.LineID.ToString(), odStatus, 0, dbID, pubParasInfo);

                                strReturn += orderDetailInfo.LineID.ToString() + ",";
                                tran.Commit();
                            }
                            catch
                            {
                                tran.Rollback();
                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                    //出货单状态
                    OrdersBLL ordersBLL = new OrdersBLL();
                    // Order-level status is derived afresh from the line states after the loop and
                    // written outside any transaction.
                    string ordersStatus = ordersBLL.GetOrderStatus(orderID, dbID, pubParasInfo);
                    ordersDA.UpdateOrdersStatus(orderID, ordersStatus, updatedBy, dbID);
                    //销售订单状态
                    UpdateSalesOrderStatus(orderID, dbID, pubParasInfo);
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.PaiLie);
            }
            return strReturn;
        }
        #endregion

        #region 出货出确认发货
        /// <summary>
        /// Confirms shipment for each order in the list and returns the IDs of the orders that
        /// reported success, comma-joined with no trailing comma. Orders with no lines eligible for
        /// shipping are skipped without a call.
        /// </summary>
        public string ShippedByOrderID(List<string> orderID, string shippDate, string updatedBy)
        {
            string returnStr = string.Empty;
            for (int i = 0; i < orderID.Count; i++)
            {
                List<string> orderLineIDs = orderDetailDA.GetOrderLineIDByOrderID4Shipping(orderID[i], this.dataBaseID[0]);
                if (orderLineIDs != null && orderLineIDs.Count > 0)
                {
                    // A non-empty string from ShippedByOrderLineID is taken to mean that at least
                    // part of the order shipped.
                    if (!string.IsNullOrEmpty(ShippedByOrderLineID(orderID[i], shippDate, orderLineIDs, updatedBy)))
                    {
                        returnStr += orderID[i] + ",";
                    }
                }
            }
            if (returnStr.Length == 0)
                return "";
            else
                return returnStr.Substring(0, returnStr.Length - 1);
        }

        /// <summary>
        /// Gathers every pick detail in Picked status for the given lines and confirms them in a
        /// single ConfirmShipped call. If that call reports success, every requested line ID is
        /// returned, including lines that had no picked details.
        /// </summary>
        public string ShippedByOrderLineID(string orderID, string shippDate, List<string> orderLineIDs, string updatedBy)
        {
            string returnStr = string.Empty;

            List<string> pickDetailIDs = new List<string>();

            int i = 0;
            for (; i < orderLineIDs.Count; i++)
            {
                List<string> lstPickDetails = new List<string>();
                // The pick detail IDs for all lines are merged into one list, so shipment is
                // confirmed once for the whole set and not once per line.
                lstPickDetails = pickDetailDa.GetPickDetailIDByOrderLineID(orderID, orderLineIDs[i],
                    OrderStatus.Picked, dataBaseID[0]);
                if (lstPickDetails != null && lstPickDetails.Count > 0)
                {
                    int j = 0;
                    for (; j < lstPickDetails.Count; j++)
                    {
                        pickDetailIDs.Add(lstPickDetails[j]);
                    }
                }
            }

            if (pickDetailIDs != null && pickDetailIDs.Count > 0)
            {
                // The returned line list comes from orderLineIDs, not from the pick details that
                // were found, so it echoes the request whenever the confirmation is non-empty.
                if (!string.IsNullOrEmpty(ConfirmShipped(pickDetailIDs, shippDate, updatedBy)))
                {
                    i = 0;
                    for (; i < orderLineIDs.Count; i++)
                    {
                        returnStr += orderLineIDs[i] + ",";
                    }
                }
            }


            //推送交付
            SysSettingInfo setUpper = sysSettingDA.GetSysSettingByID("CEAWebService", this.dataBaseID[0]
                , this.pubParasInfo);
            // This delivery push runs even when nothing was shipped. It needs the CEAWebService
            // setting to be present with value "Y" and the order status, compared
            // case-insensitively, to be SHIPPED.
            if (setUpper != null)
            {
                if (setUpper.Value == "Y")
                {

                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID, this.dataBaseID[0], pubParasInfo);
                    if (ordersInfo.Status.ToUpper() == "SHIPPED")
                    {
                        CEABLL ceaBLL = new CEABLL(pubParasInfo);
                        // The value returned by ShippingDelivery is stored in Udf10 on the order
                        // object that was loaded here.
                        ordersInfo.Udf10 = ceaBLL.ShippingDelivery(ordersInfo);
                    }
                }
            }
            if (returnStr.Length == 0)
                return "";
            else
                return returnStr.Substring(0, returnStr.Length - 1);
        }

        /// <summary>
        /// Ships given quantities per line, where qtys[i] belongs to orderLineIDs[i]. First, inside
        /// one transaction, it picks enough Picked pick details to cover each quantity, splitting
        /// the last detail when it overshoots. It commits that transaction and then confirms the
        /// collected pick details through ConfirmShipped.
        /// </summary>
        public string ShippedByOrderLineID(string orderID, List<string> orderLineIDs, List<decimal> qtys, string shippDate, string updatedBy)
        {
            string returnStr = string.Empty;

            List<string> pickDetailIDs = new List<string>();
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                int i = 0;
                for (; i < orderLineIDs.Count; i++)
                {
                    List<string> lstPickDetails = new List<string>();
                    // Reads go through the same db and tran, so splits made for earlier lines are
                    // visible to the lines that follow.
                    lstPickDetails = pickDetailDa.GetPickDetailIDByOrderLineID(db, tran, orderID, orderLineIDs[i], OrderStatus.Picked, dataBaseID[0]);
                    List<PickDetailInfo> pickDetailList = pickDetailDa.GetPickDetailsByID(db, tran, lstPickDetails, dataBaseID[0], pubParasInfo);
                    decimal total = 0;
                    if (pickDetailList != null && pickDetailList.Count > 0)
                    {
                        for (int j = 0; j < pickDetailList.Count; j++)
                        {
                            PickDetailInfo pickDetailInfo = pickDetailList[j];
                            // Pick details are taken in the order they were returned until the
                            // running total reaches qtys[i]. A total equal to the target takes the
                            // detail and stops. A total below the target takes the detail and
                            // continues.
                            total += pickDetailInfo.Qty;
                            if (total == qtys[i])
                            {
                                pickDetailIDs.Add(pickDetailInfo.PickDetailID);
                                break;
                            }
                            else if (total < qtys[i])
                            {
                                pickDetailIDs.Add(pickDetailInfo.PickDetailID);
                            }
                            else
                            {
                                // The total has gone past the target. For example, with a target
                                // of 7 and details of 5 and 4, the total reaches 9, so difQty is
                                // 2. The second detail is cut to 4 - 2 = 2 and shipped, and a new
                                // detail with the remaining 2 stays in Picked status.
                                decimal difQty = total - qtys[i];
                                // The pick detail and its inventory transaction are both cut to
                                // the shipped part, so their picked quantities stay equal.
                                pickDetailDa.UpdatePickDetailQty(db, tran, pickDetailInfo.PickDetailID, pickDetailInfo.Qty - difQty, updatedBy, dataBaseID[0]);
                                invTransDA.UpdateInvTransPickedQty(db, tran, pickDetailInfo.PickDetailID, pickDetailInfo.Qty - difQty, updatedBy, dataBaseID[0]);
                                pickDetailIDs.Add(pickDetailInfo.PickDetailID);

                                // The UOM-per-unit ratio must be taken before Qty is overwritten,
                                // because the new detail's UomQty is scaled from it. This divides
                                // by the original Qty.
                                decimal uomQty = pickDetailInfo.UomQty / pickDetailInfo.Qty;
                                // The same PickDetailInfo object is reused as the new record. It
                                // gets a fresh ID from the PICK_DETAIL number sequence and carries
                                // the remaining quantity.
                                pickDetailInfo.PickDetailID = commonMethod.GenNextNumStr(db, tran, "PICK_DETAIL", dataBaseID[0]);
                                pickDetailInfo.Qty = difQty;
                                pickDetailInfo.UomQty = difQty * uomQty;
                                pickDetailInfo.CreatedBy = updatedBy;
                                pickDetailInfo.CreatedDate = DateTime.Now;
                                pickDetailInfo.UpdatedBy = updatedBy;
                                pickDetailInfo.UpdatedDate = DateTime.Now;

                                pickDetailDa.InsertPickDetail(db, tran, pickDetailInfo, dataBaseID[0]);
                                // A Picked transaction is written for the split-off remainder so
                                // that it keeps a trail as a picked quantity.
                                InsertConfirmPickedAndShippedTrans(db, tran, pickDetailInfo, "Picked", "", dataBaseID[0]);
                                break;
                            }

                        }
                    }
                }
                // All splits for all lines are committed together. If any step fails, every split
                // is rolled back.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.PaiLie);
            }
            finally
            {
                conn.Close();
            }

            // ConfirmShipped runs after the commit and outside this method's transaction, on the
            // IDs collected above.
            if (pickDetailIDs != null && pickDetailIDs.Count > 0)
            {
                if (!string.IsNullOrEmpty(ConfirmShipped(pickDetailIDs, shippDate, updatedBy)))
                {
                    for (int i = 0; i < orderLineIDs.Count; i++)
                    {
                        returnStr += orderLineIDs[i] + ",";
                    }
                }
            }
            //推送交付
            SysSettingInfo setUpper = sysSettingDA.GetSysSettingByID("CEAWebService", this.dataBaseID[0]
                , this.pubParasInfo);
            // This delivery push follows the same rule as the other overload: the setting must be
            // "Y" and the order must now be SHIPPED.
            if (setUpper != null)
            {
                if (setUpper.Value == "Y")
                {

                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID, this.dataBaseID[0], pubParasInfo);
                    if (ordersInfo.Status.ToUpper() == "SHIPPED")
                    {
                        CEABLL ceaBLL = new CEABLL(pubParasInfo);
                        ordersInfo.Udf10 = ceaBLL.ShippingDelivery(ordersInfo);
                    }
                }
            }
            if (returnStr.Length == 0)
                return "";
            else
                return returnStr.Substring(0, returnStr.Length - 1);
        } 
	    #endregion

        #region 关闭出货
        /// <summary>
        /// Closes a set of orders in one transaction and generates outbound billing credences for
        /// each of them. If any line of any order still has preallocated, allocated or picked
        /// quantity, the exception rolls back the whole batch.
        /// </summary>
        public string ClosedByOrderID(List<string> orderID)
        {
            string returnStr = string.Empty;
            BillingOrderBLL billingOrderBLL = new BillingOrderBLL(pubParasInfo);
            Dictionary<string, List<BillingCredenceInfo>> dtinfo = new Dictionary<string, List<BillingCredenceInfo>>();
            // Billing credences are read before the transaction is opened. Dictionary.Add throws
            // on a repeated order ID, and because this happens outside the try, that exception
            // reaches the caller.
            for (int i = 0; orderID.Count > i; i++)
            {
                List<BillingCredenceInfo> lsBillingCredenceInfo = billingOrderBLL.GetOutboundBillingCredenceListInfo(orderID[i]);
                dtinfo.Add(orderID[i], lsBillingCredenceInfo);
            }
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                for (int i = 0; orderID.Count > i; i++)
                {
                    // This read uses the batch transaction, so the checks below see the state that
                    // the same transaction is about to change.
                    List<OrderDetailInfo> orderDetailList = orderDetailDA.GetOrderDetailListByOrderID(db, tran, orderID[i], this.dataBaseID[0], pubParasInfo);
                    if (orderDetailList != null && orderDetailList.Count > 0)
                    {
                        foreach (OrderDetailInfo orderDetailInfo in orderDetailList)
                        {
                            if (orderDetailInfo.PreallocatedQty > 0)
                            {
                                // The three checks stop on the first line that has any quantity in
                                // progress. The message names the order and the line.
                                throw new Exception("出库单:" + orderDetailInfo.OrderID + " 行号: " + orderDetailInfo.LineID + " 已有预分配数量,无法被关闭!");
                            }
                            if (orderDetailInfo.AllocatedQty > 0)
                            {
                                throw new Exception("出库单:" + orderDetailInfo.OrderID + " 行号: " + orderDetailInfo.LineID + " 已有分配数量,无法被关闭!");
                            }
                            if (orderDetailInfo.PickedQty > 0)
                            {
                                throw new Exception("出库单:" + orderDetailInfo.OrderID + " 行号: " + orderDetailInfo.LineID + " 已有拣货数量,无法被关闭!");
                            }
                        }
                    }
                    // Line statuses are set to Closed before the order header, all under the
                    // current user's ID.
                    orderDetailDA.UpdateOrderDetailStatus(db, tran, orderID[i], OrderStatus.Closed, this.pubParasInfo.UserID, this.dataBaseID[0]);
                    ordersDA.UpdateOrdersStatus(db, tran, orderID[i], OrderStatus.Closed, this.pubParasInfo.UserID, this.dataBaseID[0]);
                    // Every order ID was added to dtinfo above, so this branch runs for each order
                    // in the list.
                    if (dtinfo.ContainsKey(orderID[i]))
                    {
                        List<BillingCredenceInfo> BiNewCredencelist = new List<BillingCredenceInfo>();
                        dtinfo.TryGetValue(orderID[i], out BiNewCredencelist);
                        billingOrderBLL.GenerateBillingCredenceByCloseOrder(db, tran, orderID[i], "OutBound", BiNewCredencelist);
                    }
                    // Closed IDs are separated by " ;", unlike the comma lists returned elsewhere.
                    returnStr += orderID[i] + " ;";
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.PaiLie);
            }
            finally
            {
                conn.Close();
            }

            return returnStr;
        } 
	    #endregion

        #region 容器嵌套
        /// <summary>
        /// Nests one shipment container inside another, or clears its nesting when the target is
        /// empty. It returns a success message only when the data layer reports more than zero
        /// affected rows, and returns an empty string otherwise or on error.
        /// </summary>
        public string EncaseNesting(string strFromContainerID, string strToContainerID)
        {
            string strReturnMessage = string.Empty;

            try
            {
                int result = shipmentContainerDA.EncaseNesting(strFromContainerID, strToContainerID, dataBaseID[0]);

                if (result > 0)
                {
                    string strMessage = "嵌套";
                    // An empty target container ID is worded as a clear and not a nest. The same
                    // data-layer call handles both cases.
                    if (string.IsNullOrEmpty(strToContainerID))
                    {
                        strMessage = "清除";
                    }
                    strReturnMessage = "容器" + strFromContainerID + strMessage + "成功！";
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.PaiLie);
            }

            return strReturnMessage;
        } 
	    #endregion

        #region 出货单行集合操作

        /// <summary>
        /// 批操作Wave中出货单
        /// </summary>
        /// <param name="batchOrderID"></param>
        /// <param name="batchOrderType"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string BatchOrderActions(string batchOrderID, string batchOrderType, string updatedBy)
        {
            string strReturn = string.Empty;

            string dbID = this.dataBaseID[0];

            // The action name is matched case-insensitively. An unknown action returns an empty
            // string without doing anything.
            switch (batchOrderType.ToUpper())
            {
                case "PREALLOCATION":
                    strReturn = BatchAutoPreAllocateForWave(batchOrderID, updatedBy, dbID);
                    break;
                case "ALLOCATION":
                    strReturn = BatchAutoAllocateForWave(batchOrderID, updatedBy, dbID);
                    break;
                case "REVERTPREALLOCATION":
                    strReturn = BatchRevertPreAllocate(batchOrderID, updatedBy, dbID);
                    break;
                case "REVERTALLOCATION":
                    strReturn = BatchRevertAllocate(batchOrderID, updatedBy, dbID);
                    break;
                case "RELEASETASKS":
                    strReturn = BatchReleasePickTasks(batchOrderID, updatedBy, dbID);
                    break;
                default:
                    break;
            }

            return strReturn;
        }

        #region 波次自动整单预分配
        /// <summary>
        /// Runs whole-order automatic preallocation for each order in the wave. It returns the IDs
        /// of the orders whose call gave a non-empty result, comma-joined.
        /// </summary>
        private string BatchAutoPreAllocateForWave(string batchOrderID, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(batchOrderID, whLoginID);

            if (waveDetaillist != null && waveDetaillist.Count > 0)
            {
                for (int i = 0; i < waveDetaillist.Count; i++)
                {
                    if (!string.IsNullOrEmpty(AutoPreAllocate(waveDetaillist[i].OrderID, updatedBy)))
                    {
                        strReturn += waveDetaillist[i].OrderID + ",";
                    }
                }
            }

            // The trailing comma is dropped. For example, "A,B," becomes "A,B", and no successes
            // gives "".
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 波次自动整单分配
        /// <summary>
        /// Runs whole-order automatic allocation for each order in the wave, in the same way as
        /// wave preallocation, and returns the orders that succeeded.
        /// </summary>
        private string BatchAutoAllocateForWave(string batchOrderID, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(batchOrderID, whLoginID);
            if (waveDetaillist != null && waveDetaillist.Count > 0)
            {
                for (int i = 0; i < waveDetaillist.Count; i++)
                {
                    if (!string.IsNullOrEmpty(AutoAllocate(waveDetaillist[i].OrderID, updatedBy)))
                    {
                        strReturn += waveDetaillist[i].OrderID + ",";
                    }
                }
            }

            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }

        #endregion

        #region 释放选定出货单集合关联波次拣货任务
        /// <summary>
        /// Releases pick tasks for each order in the wave, using only that order's pick details
        /// still in New status. Orders with none are skipped.
        /// </summary>
        private string BatchReleasePickTasks(string batchOrderID, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(batchOrderID, whLoginID);
            if (waveDetaillist != null && waveDetaillist.Count > 0)
            {
                for (int i = 0; i < waveDetaillist.Count; i++)
                {
                    List<string> pickDetails = pickDetailDa.GetPickDetailIDByOrderID(waveDetaillist[i].OrderID, PickDetailStatus.New, whLoginID);
                    if (pickDetails != null && pickDetails.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(ReleasePickTasks(pickDetails, updatedBy)))
                        {
                            strReturn += waveDetaillist[i].OrderID + ",";
                        }
                    }
                }
            }
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 波次撤销预分配
        /// <summary>
        /// Reverts preallocation for each order in the wave by passing all of the order's line IDs
        /// to RevertPreAllocate. That method also refreshes the wave status for each order.
        /// </summary>
        private string BatchRevertPreAllocate(string batchOrderID, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;
            List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(batchOrderID, whLoginID);

            if (waveDetaillist != null && waveDetaillist.Count > 0)
            {
                for (int i = 0; i < waveDetaillist.Count; i++)
                {
                    List<string> orderLineIDList = ordersDA.GetOrderLineIDsByOrderID(waveDetaillist[i].OrderID, whLoginID);
                    if (orderLineIDList != null && orderLineIDList.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(RevertPreAllocate(waveDetaillist[i].OrderID, orderLineIDList, updatedBy)))
                        {
                            strReturn += waveDetaillist[i].OrderID + ",";
                        }
                    }
                }
            }
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 波次撤销分配
        /// <summary>
        /// Reverts allocation for each order in the wave through its pick details that are still
        /// New. Pick details that are already released or picked are not included.
        /// </summary>
        private string BatchRevertAllocate(string batchOrderID, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(batchOrderID, whLoginID);
            if (waveDetaillist != null && waveDetaillist.Count > 0)
            {
                for (int i = 0; i < waveDetaillist.Count; i++)
                {
                    List<string> pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderID(waveDetaillist[i].OrderID,
                        PickDetailStatus.New, whLoginID);
                    if (pickDetailIDList != null && pickDetailIDList.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(RevertAllocate(pickDetailIDList, updatedBy)))
                        {
                            strReturn += waveDetaillist[i].OrderID + ",";
                        }
                    }
                }
            }
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        } 
	    #endregion 

        /// <summary>
        /// 批量操作出货单
        /// </summary>
        /// <param name="orders"></param>
        /// <param name="batchOrderType"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string BatchOrdersActions(string orders, string batchOrderType, string updatedBy)
        {
            string strReturn = string.Empty;
            string dbID = this.dataBaseID[0];
            // The comma-separated input is split as it stands, and each piece is used directly as
            // an order ID.
            string[] arr_orders = orders.Split(',');
            switch (batchOrderType.ToUpper())
            {
                case "PREALLOCATION":
                    strReturn = BatchAutoPreAllocateOrders(arr_orders, updatedBy, dbID);
                    break;
                case "ALLOCATION":
                    strReturn = BatchAutoAllocateOrders(arr_orders, updatedBy, dbID);
                    break;
                case "REVERTPREALLOCATION":
                    strReturn = BatchRevertPreAllocateOrders(arr_orders, updatedBy, dbID);
                    break;
                case "REVERTALLOCATION":
                    strReturn = BatchRevertAllocateOrders(arr_orders, updatedBy, dbID);
                    break;
                case "RELEASETASKS":
                    strReturn = BatchReleasePickTasksOrders(arr_orders, updatedBy, dbID);
                    break;
                default:
                    break;
            }

            return strReturn;
        }

        #region 批量自动整单预分配
        /// <summary>
        /// Runs whole-order automatic preallocation on each listed order and returns the order IDs
        /// that succeeded, comma-joined.
        /// </summary>
        private string BatchAutoPreAllocateOrders(string[] arr_orders, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            for (int i = 0; i < arr_orders.Length; i++)
            {
                if (!string.IsNullOrEmpty(AutoPreAllocate(arr_orders[i], updatedBy)))
                {
                    strReturn += arr_orders[i] + ",";
                }
            }

            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 批量自动整单分配
        /// <summary>
        /// Runs whole-order automatic allocation on each listed order and returns the order IDs
        /// that succeeded, comma-joined.
        /// </summary>
        private string BatchAutoAllocateOrders(string[] arr_orders, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;

            for (int i = 0; i < arr_orders.Length; i++)
            {
                if (!string.IsNullOrEmpty(AutoAllocate(arr_orders[i], updatedBy)))
                {
                    strReturn += arr_orders[i] + ",";
                }
            }

            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 批量释放整单任务
        /// <summary>
        /// Releases the New pick details of each listed order. The local list holds pick detail IDs
        /// even though its name suggests line IDs.
        /// </summary>
        private string BatchReleasePickTasksOrders(string[] arr_orders, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;
            for (int i = 0; i < arr_orders.Length; i++)
            {
                List<string> orderLineIDList = pickDetailDa.GetPickDetailIDByOrderID(arr_orders[i], PickDetailStatus.New, whLoginID);
                if (orderLineIDList != null && orderLineIDList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(ReleasePickTasks(orderLineIDList, updatedBy)))
                    {
                        strReturn += arr_orders[i] + ",";
                    }
                }
            }

            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 批量撤销预分配（整单）
        /// <summary>
        /// Reverts preallocation on all lines of each listed order through RevertPreAllocate and
        /// returns the orders that reported at least one reverted line.
        /// </summary>
        private string BatchRevertPreAllocateOrders(string[] arr_orders, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;
            for (int i = 0; i < arr_orders.Length; i++)
            {
                List<string> orderLineIDList = ordersDA.GetOrderLineIDsByOrderID(arr_orders[i], whLoginID);
                if (orderLineIDList != null && orderLineIDList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(RevertPreAllocate(arr_orders[i], orderLineIDList, updatedBy)))
                    {
                        strReturn += arr_orders[i] + ",";
                    }
                }
            }
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        #region 批量撤销分配(整单)
        /// <summary>
        /// Reverts allocation of each listed order's New pick details and returns the orders for
        /// which RevertAllocate gave a non-empty result.
        /// </summary>
        private string BatchRevertAllocateOrders(string[] arr_orders, string updatedBy, string whLoginID)
        {
            string strReturn = string.Empty;
            for (int i = 0; i < arr_orders.Length; i++)
            {
                List<string> pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderID(arr_orders[i],
                       PickDetailStatus.New, whLoginID);
                if (pickDetailIDList != null && pickDetailIDList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(RevertAllocate(pickDetailIDList, updatedBy)))
                    {
                        strReturn += arr_orders[i] + ",";
                    }
                }
            }

            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }
        #endregion

        /// <summary>
        /// 释放选定波次的拣货任务
        /// </summary>
        /// <param name="waveID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string WaveReleasePickTasks(List<string> waveID, string userID)
        {
            // Walks every order in every listed wave and releases that order's New pick details.
            // This overload of ReleasePickTasks also receives the session user ID together with
            // userID.
            string whLoginID = this.dataBaseID[0];
            string strReturn = string.Empty;
            for (int i = 0; i < waveID.Count; i++)
            {

                List<WaveDetailInfo> waveDetaillist = waveDetailDA.GetWaveDetailListByID(waveID[i], whLoginID);
                if (waveDetaillist != null && waveDetaillist.Count > 0)
                {
                    for (int j = 0; j < waveDetaillist.Count; j++)
                    {
                        List<string> pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderID(waveDetaillist[j].OrderID,
                            PickDetailStatus.New, whLoginID);
                        if (pickDetailIDList != null && pickDetailIDList.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ReleasePickTasks(pickDetailIDList, userID, this.pubParasInfo.UserID)))
                            {
                                strReturn += waveDetaillist[j].OrderID + ",";
                            }
                        }
                    }

                }
            }
            return string.IsNullOrEmpty(strReturn) ? "" : strReturn.Substring(0, strReturn.Length - 1);
        }

        /// <summary>
        /// 波次出货单行操作
        /// </summary>
        /// <param name="waveID"></param>
        /// <param name="orderID"></param>
        /// <param name="orderLineID"></param>
        /// <param name="waveOrderType"></param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string waveOrderActions(string waveID, List<string> orderID, List<string> orderLineID, string waveOrderType, string updatedBy)
        {
            // orderID and orderLineID are parallel lists: entry i of each names one order line.
            // orderLineID must therefore have at least as many entries as orderID.
            string returnStr = string.Empty;

            string dbID = this.dataBaseID[0];
            for (int i = 0; orderID.Count > i; i++)
            {
                List<string> pickDetailIDList = new List<string>();
                switch (waveOrderType.ToUpper())
                {
                    // The first three actions append the callee's own return string without
                    // change. The two pick-detail actions append the order ID followed by a comma.
                    // The combined result is not trimmed.
                    case "PREALLOCATION":
                        returnStr += BatchPreAllocate(orderID[i], new List<string>() { orderLineID[i] },
                            updatedBy);
                        break;
                    case "ALLOCATION":
                        returnStr += BatchAllocate(orderID[i], new List<string>() { orderLineID[i] },
                            updatedBy);
                        break;
                    case "REVERTPREALLOCATION":
                        // RevertPreAllocate already returns line IDs with trailing commas, so here
                        // the result collects line IDs and not order IDs.
                        returnStr += RevertPreAllocate(orderID[i], new List<string>() { orderLineID[i] }, updatedBy);
                        break;
                    case "REVERTALLOCATION":
                        // Only pick details of this one line that are still in New status are
                        // reverted.
                        pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderLineID(orderID[i], orderLineID[i],
                            PickDetailStatus.New, dbID);
                        if (pickDetailIDList != null && pickDetailIDList.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(RevertAllocate(pickDetailIDList, updatedBy)))
                            {
                                returnStr += orderID[i] + ",";
                            }
                        }
                        break;
                    case "RELEASETASKS":
                        // Task release uses the same New pick details of the single line that
                        // revert allocation uses.
                        pickDetailIDList = pickDetailDa.GetPickDetailIDByOrderLineID(orderID[i], orderLineID[i],
                            PickDetailStatus.New, dbID);
                        if (pickDetailIDList != null && pickDetailIDList.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ReleasePickTasks(pickDetailIDList, updatedBy)))
                            {
                                returnStr += orderID[i] + ",";
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            WaveBLL waveBLL = new WaveBLL(pubParasInfo);
            // The wave's status is recalculated once, after all rows are processed, whatever the
            // action was and even if nothing succeeded.
            waveBLL.UpdateWaveStatusByWaveID(waveID);

            return returnStr;
        } 
	    #endregion
    }
}
