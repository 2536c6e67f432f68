/*
 * Business-layer routines for outbound work: releasing physical-count requests as task-detail
 * rows, rolling warehouse order status up to the linked sales order and its lines, updating
 * order-detail custom fields, reverting picked pick details when an order is cancelled at the
 * weighing step, and assigning carriers from distribution ranges. The public methods that write
 * data each open their own connection and transaction, loop over the given IDs and commit once at
 * the end. On failure they roll back, pass the exception to CommonErrorHandler and close the
 * connection in finally. The private sales-order helpers come in plain and transactional
 * overloads, and the cancel routine uses the transactional ones so that sales-order changes commit
 * or roll back together with the stock changes. Most data access goes through the static DA
 * objects declared at the top, with dataBaseID[0] passed as the connection ID.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.DALFactory;
using System.Data.Common;
using System.Data;

namespace WMS6.BLL
{
    public partial class OutboundMgtBLL
    {
        /// <summary>
        /// The DataAccess factory builds these data-access objects once, when the class is first
        /// used, and every instance of this partial class shares them; a method passes a DataBase
        /// and DbTransaction into a call when that call must join a transaction.
        /// </summary>
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly ISalesOrderDA salesOrderDA = DataAccess.CreateSalesOrderDA();
        private static readonly ISalesOrderDetailDA salesOrderDetailDA = DataAccess.CreateSalesOrderDetailDA();
        private static readonly IIntransitDA inTransitDA = DataAccess.CreateIntransitDA();
        private static readonly IIntransitDetailDA inTransitDetailDA = DataAccess.CreateIntransitDetailDA();
        private static readonly ITaskDetailDA taskDetailDa = DataAccess.CreateTaskDetailDA();
        private static readonly IPickDetailDA pickDetailDa = DataAccess.CreatePickDetailDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly IInvTransDA invTransDA = DataAccess.CreateInvTransDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly IZoneDA zoneDA = DataAccess.CreateZoneDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        private static readonly IBomDA bomDA = DataAccess.CreateBomDA();
        private static readonly IBomDetailDA bomDetailDA = DataAccess.CreateBomDetailDA();
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        private static readonly IShipmentContainerDA shipmentContainerDA = DataAccess.CreateShipmentContainerDA();
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly ILoadDetailDA loadDetailDA = DataAccess.CreateLoadDetailDA();
        private static readonly IPreallocateRuleDA preAllocateRuleDA = DataAccess.CreatePreallocateRuleDA();
        private static readonly IPreallocateRuleDetailDA preAllocateRuleDetailDA = DataAccess.CreatePreallocateRuleDetailDA();
        private static readonly IAllocateRuleDetailDA allocateRuleDetailDA = DataAccess.CreateAllocateRuleDetailDA();
        private static readonly IPreallocatePickDetailDA preAllocatePickDetailDA = DataAccess.CreatePreallocatePickDetailDA();
        private static readonly IWaveDetailDA waveDetailDA = DataAccess.CreateWaveDetailDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvSkuLocDA invSkuLocDA = DataAccess.CreateInvSkuLocDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly IPhysicalRequestDA RequestDA = DataAccess.CreatePhysicalRequestDA();
        private static readonly IPhysicalTagDA TagDA = DataAccess.CreatePhysicalTagDA();
        private static readonly IDbConfigDA dbConfigDA = DataAccess.CreateDbConfigDA();
        private static readonly ISubstituteSkuDA substituteSkuDA = DataAccess.CreateSubstituteSkuDA();
        private static readonly IAdjustmentDA adjustmentDA = DataAccess.CreateAdjustmentDA();
        private static readonly IAdjustmentDetailDA adjustmentDetailDA = DataAccess.CreateAdjustmentDetailDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        private static readonly IDistributionRangeDA iDistributionRangeDA = DataAccess.CreateDistributionRangeDA();

        

        #region 盘点任务下发
        /// <summary>
        /// For each request ID, sets the count request and its tags to PcStatus and creates one
        /// pending task-detail row per tag, all inside one transaction; returns the new task IDs
        /// joined with no separator.
        /// </summary>
        public string ReleasePcTasks(List<string> RequestID, string updateBy,string PcStatus)
        {
               string text = String.Empty;
	        // dataBaseID[0] is the connection ID used for every data-access call below.
	        string dataBaseId =dataBaseID[0];//数据库链接ID
            // TaskType stays empty unless PcStatus is CRELEASED (open count, type PC) or
            // RCRELEASED (blind count, type PR), compared case-insensitively; with any other
            // status the requests and tags are still updated and tasks are written with an empty
            // type.
            string TaskType=string.Empty;
            if(PcStatus.ToUpper()=="CRELEASED")
              { TaskType=WMS6.DataEntity.TaskType.PC;}//明盘
             if (PcStatus.ToUpper()=="RCRELEASED")
             { TaskType=WMS6.DataEntity.TaskType.PR;}//暗盘

                      // One connection and one transaction cover the whole request list, so a
                      // failure on any request also undoes the status changes and tasks written
                      // for the earlier ones.
                      DataBase database = new DataBase();
                      DbConnection conn = database.connection;
                        conn.Open();
                        DbTransaction tran = conn.BeginTransaction();
                            
                            try
                            {
                                // Requests are handled in list order; a duplicate ID is processed
                                // again and gets a second set of tasks for its tags.
                                for (int i = 0; i < RequestID.Count; i++)
                                {
                                        string requestId = RequestID[i].ToString();
                                          // The request and tag statuses are written first, and
                                          // the tags are read back afterwards through the same
                                          // transaction.
                                          RequestDA.UpdatePhysicalRequestStatus(database, tran,requestId, PcStatus, dataBaseId);

                                          TagDA.UpdatePhysicalTagStatus(database, tran, requestId, PcStatus, dataBaseId);

          
                                           // Each tag returned here becomes one task; a request
                                           // with no tags only has its status changed.
                                           List<PhysicalTagInfo> physicalTagInfoList = TagDA.GetPhysicalTagListByID(database, tran, requestId,dataBaseId,pubParasInfo);
                       
                                           foreach (PhysicalTagInfo physicalTagInfo in physicalTagInfoList)
                                           {
                                               TaskDetailInfo taskDetailInfo = new TaskDetailInfo();
                                               // Task IDs come from the TASK_DETAIL number
                                               // sequence; this call takes the connection ID but
                                               // not the transaction.
                                               taskDetailInfo.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL", dataBaseId);
                                               taskDetailInfo.TaskType = TaskType;
                                               taskDetailInfo.OwnerID = physicalTagInfo.OwnerID;
                                               taskDetailInfo.SkuID = physicalTagInfo.SkuID;
                                               taskDetailInfo.Lot = physicalTagInfo.Lot;
                                               taskDetailInfo.UomID = physicalTagInfo.UomID;
                                               // The task quantity is the tag's system quantity,
                                               // and the source location and LPN come from the tag;
                                               // the destination, case, pick and message fields are
                                               // set to empty strings.
                                               taskDetailInfo.Qty = physicalTagInfo.SysQty;
                                               taskDetailInfo.FromLoc = physicalTagInfo.Loc;
                                               taskDetailInfo.LogicalFromLoc = "";
                                               taskDetailInfo.FromLpnID =physicalTagInfo.LpnID;
                                               taskDetailInfo.ToLoc = "";
                                               taskDetailInfo.LogicalToLoc = "";
                                               taskDetailInfo.ToLpnID = "";
                                               taskDetailInfo.CaseID = "";
                                               taskDetailInfo.PickMethod = "";
                                               // Tasks start as Pending with priority five.
                                               taskDetailInfo.Status = TaskStatus.Pending;
                                               taskDetailInfo.StatusMsg = "";
                                               taskDetailInfo.Priority = TaskPriority.five;
                                               taskDetailInfo.SourcePriority = "";
                                               taskDetailInfo.HoldID = "";
                                               taskDetailInfo.UserID = "";
                                               taskDetailInfo.UserPosition = "";
                                               taskDetailInfo.UserIdOverride = "";
                                               // Start and end time are both set to the moment of
                                               // release.
                                               taskDetailInfo.StartTime = System.DateTime.Now;
                                               taskDetailInfo.EndTime = System.DateTime.Now;
                                               taskDetailInfo.SourceType = "";
                                               // DocID and DocLineID tie the task back to its count
                                               // request and its tag number.
                                               taskDetailInfo.DocID = physicalTagInfo.PhysicalRequestID;
                                               taskDetailInfo.DocLineID = physicalTagInfo.TagNo;
                                               taskDetailInfo.PickDetailID = "";
                                               taskDetailInfo.OrderID = "";
                                               taskDetailInfo.OrderLineID = 0;
                                               taskDetailInfo.ListID = "";
                                               taskDetailInfo.WaveID = "";
                                               taskDetailInfo.ReasonID = "";
                                               taskDetailInfo.Message01 = "";
                                               taskDetailInfo.Message02 = "";
                                               taskDetailInfo.Message03 = "";
                                               taskDetailInfo.FinalToLoc = "";
                                               taskDetailInfo.FromTransID= "";
                                               // The caller-supplied updateBy is stamped as both
                                               // creator and updater.
                                               taskDetailInfo.CreatedBy = updateBy;
                                                taskDetailInfo.UpdatedBy = updateBy;
                                                taskDetailDa.InsertTaskDetail(database, tran, taskDetailInfo, dataBaseId);
                                              // IDs are appended as each insert completes, with no
                                              // separator; for example, tasks A1 and A2 give
                                              // "A1A2".
                                              text += taskDetailInfo.TaskDetailID;
                      

                                           }

                
                                }
                                // The commit runs only after every request in the list has been
                                // processed.
                                tran.Commit();
                            }
                            catch (Exception ex)
                            {
                                // The rollback runs before the exception is handed to the error
                                // handler; if the handler returns, the method returns the text
                                // built so far.
                                tran.Rollback();
                                CommonErrorHandler.ErrorHandler(ex, LogType.WMSGlobal);
                            }
                           finally
                            {
                                conn.Close();
                            }

                            return text;
        }

        #endregion 盘点任务下发


        #region Orders Status Update

        /// <summary>
        ///更新销售单主表状态
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        private OrdersInfo UpdateSalesOrderStatus(string orderID,string whLoginID, PubParasInfo pubParasInfo)
        {

            // Reads the warehouse order without a transaction. The linked sales order is touched
            // only when the order type is ONLINE (case-insensitive), ReferenceNum is filled, and
            // CheckSalesOrderIDUnique returns true for that reference in this warehouse.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID, whLoginID, pubParasInfo);
            if (ordersInfo.Type.ToUpper() == "ONLINE")
            {
                if (!string.IsNullOrEmpty(ordersInfo.ReferenceNum))
                {
                    if (salesOrderDA.CheckSalesOrderIDUnique(ordersInfo.ReferenceNum, whLoginID))
                    {
                        // All ONLINE orders that share the reference number are collected, so a
                        // sales order spread over several warehouse orders gets one status derived
                        // from all of them, not just from this order.
                        List<OrdersInfo> ordersInfoList = ordersDA.GetOrderListByReferenceNumAndType(ordersInfo.ReferenceNum, "ONLINE", whLoginID, pubParasInfo);
                        string salesOrderStatus = UpdateSalesOrderStatus(ordersInfoList);
                        if (!string.IsNullOrEmpty(salesOrderStatus))
                        {
                            // The sales order is keyed by the warehouse order's ReferenceNum and
                            // stamped with the user from pubParasInfo.
                            salesOrderDA.UpdateSalesOrderStatus(ordersInfo.ReferenceNum, salesOrderStatus, pubParasInfo.UserID, whLoginID);
                        }
                    }
                }

            }
            // The loaded order is returned whether or not a sales order was updated, so a caller
            // can reuse it without reading it again.
            return ordersInfo;
        }

        /// <summary>
        /// 更新销售单主表状态(事务)
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        private OrdersInfo UpdateSalesOrderStatus(DataBase database, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Uses the same checks as the non-transactional overload, but every read and write
            // passes database and tran, so the sales-order change commits or rolls back with the
            // caller's work.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(database, tran, orderID, whLoginID, pubParasInfo);
            if (ordersInfo.Type.ToUpper() == "ONLINE")
            {
                if (!string.IsNullOrEmpty(ordersInfo.ReferenceNum))
                {
                    if (salesOrderDA.CheckSalesOrderIDUnique(database, tran, ordersInfo.ReferenceNum, whLoginID))
                    {
                        // This list is read inside the transaction, so it sees order statuses the
                        // caller has already written in the same transaction.
                        List<OrdersInfo> ordersInfoList = ordersDA.GetOrderListByReferenceNumAndType(database, tran, ordersInfo.ReferenceNum, "ONLINE", whLoginID, pubParasInfo);
                        string salesOrderStatus = UpdateSalesOrderStatus(ordersInfoList);
                        if (!string.IsNullOrEmpty(salesOrderStatus))
                        {
                            salesOrderDA.UpdateSalesOrderStatus(database, tran, ordersInfo.ReferenceNum, salesOrderStatus, pubParasInfo.UserID, whLoginID);
                        }
                    }
                }
            return ordersInfo;
            }
            else
                return ordersInfo;
        }

        /// <summary>
        /// Derives one sales-order status from the statuses of its warehouse orders. It counts each
        /// known status case-insensitively, then runs checks from the earliest stage to the latest;
        /// each check that matches overwrites the result, so the most advanced stage present wins.
        /// </summary>
        private string UpdateSalesOrderStatus(List<OrdersInfo> ordersInfo)
        {
            // A null or empty list returns Scheduled, and so does any list where none of the later
            // checks match, for example when every order is still New.
            string status = OrderStatus.Scheduled;
            if (ordersInfo != null && ordersInfo.Count > 0)
            {
                // total includes every order in the list, including ones whose status matches none
                // of the nine counted values.
                int total = ordersInfo.Count;
                int newCount = 0;
                int partPreAllocatedCount = 0;
                int preAllocatedCount = 0;
                int partattAllocatedCount = 0;
                int allocatedCount = 0;
                int partPickedCount = 0;
                int pickedCount = 0;
                int partShippedCount = 0;
                int shippedCount = 0;                

                for (int i = 0; i < ordersInfo.Count; i++)
                {
                    // A status outside the nine counted values adds to total but to no bucket,
                    // which keeps any "all orders" check from matching.
                    string orderStatus = ordersInfo[i].Status.ToUpper();
                    if (orderStatus == OrderStatus.New.ToUpper())
                    {
                        newCount++;
                    }
                    if (orderStatus == OrderStatus.PartPreAllocated.ToUpper())
                    {
                        partPreAllocatedCount++;
                    }
                    if (orderStatus == OrderStatus.PreAllocated.ToUpper())
                    {
                        preAllocatedCount++;
                    }
                    if (orderStatus == OrderStatus.PartAllocated.ToUpper())
                    {
                        partattAllocatedCount++;
                    }
                    if (orderStatus == OrderStatus.Allocated.ToUpper())
                    {
                        allocatedCount++;
                    }
                    if (orderStatus == OrderStatus.PartPicked.ToUpper())
                    {
                        partPickedCount++;
                    }
                    if (orderStatus == OrderStatus.Picked.ToUpper())
                    {
                        pickedCount++;
                    }
                    if (orderStatus == OrderStatus.PartShipped.ToUpper())
                    {
                        partShippedCount++;
                    }
                    if (orderStatus == OrderStatus.Shipped.ToUpper())
                    {
                        shippedCount++;
                    }                    
                }

                // This sets the same value as the initial one, so when newCount is nonzero and
                // nothing later matches, the result is still Scheduled.
                if (newCount == 0)
                {
                    status = OrderStatus.Scheduled;
                }
                // Within each stage, a Part* order, or some but not all orders at the full status,
                // gives the partial status; all orders at the full status gives the full status.
                if (partPreAllocatedCount > 0)
                {
                    status = OrderStatus.PartPreAllocated;
                }
                if (preAllocatedCount > 0 && preAllocatedCount < total)
                {
                    status = OrderStatus.PartPreAllocated;
                }
                // Example with two orders, both PreAllocated: preAllocatedCount equals total 2, so
                // the result is PreAllocated unless a later stage matches.
                if (preAllocatedCount == total)
                {
                    status = OrderStatus.PreAllocated;
                }
                if (partattAllocatedCount > 0)
                {
                    status = OrderStatus.PartAllocated;
                }
                if (allocatedCount > 0 && allocatedCount < total)
                {
                    status = OrderStatus.PartAllocated;
                }
                if (allocatedCount == total)
                {
                    status = OrderStatus.Allocated;
                }
                // Example with three orders Allocated, Allocated, Picked: allocatedCount 2 of 3
                // gives PartAllocated, then pickedCount 1 of 3 overwrites it with PartPicked; no
                // shipped check matches, so PartPicked is returned.
                if (partPickedCount > 0)
                {
                    status = OrderStatus.PartPicked;
                }
                if (pickedCount > 0 && pickedCount < total)
                {
                    status = OrderStatus.PartPicked;
                }
                if (pickedCount == total)
                {
                    status = OrderStatus.Picked;
                }
                // Shipping checks run last, so even one PartShipped order makes the whole sales
                // order PartShipped.
                if (partShippedCount > 0)
                {
                    status = OrderStatus.PartShipped;
                }
                if (shippedCount > 0 && shippedCount < total)
                {
                    status = OrderStatus.PartShipped;
                }
                // Shipped is returned only when every order in the list is Shipped; one Shipped
                // order out of two gives PartShipped.
                if (shippedCount == total)
                {
                    status = OrderStatus.Shipped;
                }
            }
            return status;
        }

        /// <summary>
        /// 更新销售单详细表状态
        /// 
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="lineID"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private OrdersInfo UpdateSalesOrderDetailStatusAndQty(string orderID, string lineID, string status, decimal qty,string whLoginID, PubParasInfo pubParasInfo)
        {
            // Loads the order without a transaction and passes it to the overload that takes the
            // order object, then returns that order.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID, whLoginID, pubParasInfo);
            UpdateSalesOrderDetailStatusAndQty(ordersInfo, lineID, status, qty, whLoginID, pubParasInfo);
            return ordersInfo;
        }

        /// <summary>
        /// Updates one sales-order line, keyed by the order's ReferenceNum and the given lineID,
        /// under the same ONLINE, reference and uniqueness checks as the header update.
        /// </summary>
        private OrdersInfo UpdateSalesOrderDetailStatusAndQty(OrdersInfo ordersInfo, string lineID, string status, decimal qty, string whLoginID, PubParasInfo pubParasInfo)
        {
            if (ordersInfo.Type.ToUpper() == "ONLINE")
            {
                if (!string.IsNullOrEmpty(ordersInfo.ReferenceNum))
                {
                    if (salesOrderDA.CheckSalesOrderIDUnique(ordersInfo.ReferenceNum, whLoginID))
                    {
                        // A line status of New, in any letter case, is written to the sales order
                        // as Scheduled; every other status passes through unchanged.
                        if (status.ToUpper() == "NEW")
                        {
                            status = OrderStatus.Scheduled;
                        }
                        // qty goes to the data layer unchanged; that layer decides how it is
                        // applied to the line.
                        salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(ordersInfo.ReferenceNum, lineID, status, qty, pubParasInfo.UserID, whLoginID);
                    }
                }
            }
            return ordersInfo;
        }

        /// <summary>
        /// 更新销售单明细表状态(事务)
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="lineID"></param>
        /// <param name="status"></param>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        private OrdersInfo UpdateSalesOrderDetailStatusAndQty(DataBase database, DbTransaction tran, string orderID, string lineID, string status, decimal qty, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Loads the order through the caller's transaction and passes it to the transactional
            // overload below.
            OrdersInfo ordersInfo = ordersDA.GetOrdersByID(database, tran, orderID, whLoginID, pubParasInfo);
            UpdateSalesOrderDetailStatusAndQty(database, tran, ordersInfo, lineID, status, qty, whLoginID, pubParasInfo);
            return ordersInfo;
        }

        /// <summary>
        /// Works like the non-transactional line update, but the uniqueness check and the write
        /// both run inside the caller's transaction.
        /// </summary>
        private OrdersInfo UpdateSalesOrderDetailStatusAndQty(DataBase database, DbTransaction tran, OrdersInfo ordersInfo, string lineID, string status, decimal qty, string whLoginID, PubParasInfo pubParasInfo)
        {            
            if (ordersInfo.Type.ToUpper() == "ONLINE")
            {
                if (!string.IsNullOrEmpty(ordersInfo.ReferenceNum))
                {
                    if (salesOrderDA.CheckSalesOrderIDUnique(database, tran, ordersInfo.ReferenceNum, whLoginID))
                    {
                        if (status.ToUpper() == "NEW")
                        {
                            status = OrderStatus.Scheduled;
                        }
                        salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(database, tran, ordersInfo.ReferenceNum, lineID, status, qty, pubParasInfo.UserID, whLoginID);
                    }
                }
            }
            return ordersInfo;
        }

        /// <summary>
        /// Passes both a shipped quantity and isSubSkuQty to the data layer for the line, with the
        /// same checks and the same New-to-Scheduled mapping as the other line updates.
        /// </summary>
        private OrdersInfo UpdateSalesOrderDetailStatusAndQty(DataBase database, DbTransaction tran, OrdersInfo ordersInfo, string lineID, string status, decimal shippedqty, decimal isSubSkuQty, string whLoginID, PubParasInfo pubParasInfo)
        {
            if (ordersInfo.Type.ToUpper() == "ONLINE")
            {
                if (!string.IsNullOrEmpty(ordersInfo.ReferenceNum))
                {
                    if (salesOrderDA.CheckSalesOrderIDUnique(database, tran, ordersInfo.ReferenceNum, whLoginID))
                    {
                        if (status.ToUpper() == "NEW")
                        {
                            status = OrderStatus.Scheduled;
                        }
                        salesOrderDetailDA.UpdateSalesOrderDetailStatusAndQty(database, tran, ordersInfo.ReferenceNum, lineID, status, shippedqty, isSubSkuQty, pubParasInfo.UserID, whLoginID);
                    }
                }
            }
            return ordersInfo;
        }
        #endregion

        /// <summary>
        /// 更新订单明细自定义字段
        /// </summary>
        /// <param name="orderDetailInfo"></param>
        /// <returns></returns>
        public string UpdateShippUDFByOrderID(List<OrderDetailInfo> orderDetailInfo)
        {
            string result = string.Empty;
            #region tran
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // A failure on any row also undoes the custom-field updates of every row before
                // it.
                foreach (OrderDetailInfo item in orderDetailInfo)
                {
                    orderDetailDA.UpdateOrderDetailUDF(database, tran, item, dataBaseID[0], pubParasInfo);
                    result += item.LineID + ",";
                }
                // If the commit fails, the catch below runs and the result string still holds the
                // LineIDs appended before the failure.
                tran.Commit();
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.WMSGlobal);
                tran.Rollback();
            }
            finally
            {
                conn.Close();
            }

            #endregion


            return result;

        }

        #region OutboundShippingWeightBLL

        /// <summary>
        /// 称重环节取消订单，回退已拣货明细
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string ShippingWeightCancelOrder(List<string> orderID)
        {
            // Reverts picked stock when orders are cancelled at the weighing step. Each Picked
            // pick detail of each given order is set back to New, its stock moves from the pick-to
            // location back to the pick location, lot, lot-location-LPN and SKU-location
            // quantities are adjusted, a revert-pick task is inserted, and the line, order, wave
            // and sales-order statuses are recomputed.
            OrderDetailBLL orderBll = new OrderDetailBLL(pubParasInfo);
            OrdersBLL ordersBll = new OrdersBLL(pubParasInfo);
            InventoryMgtBLL invmgtBll = new InventoryMgtBLL(pubParasInfo);
            WaveBLL waveBll = new WaveBLL(pubParasInfo);
            string updatedBy = pubParasInfo.UserID;
            string result = string.Empty;
            // dataBaseId is passed both as the connection ID and, further down, in the
            // warehouse-login position of the sales-order helpers.
            string dataBaseId = dataBaseID[0];//数据库链接ID
            #region tran            
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            // All orders in the list share one transaction, so a failure on any pick detail rolls
            // back the reversal for every order.
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                for (int i = 0; i < orderID.Count; i++)
                {
                    #region 循环pickdetail表里的每条已拣货数据
                    List<PickDetailInfo> pickDetailInfoList = pickDetailDa.GetPickDetailByOrderID(database, tran, orderID[i], dataBaseId, pubParasInfo);
                    // Pick details that are not Picked are skipped and add nothing to the result.
                    foreach (PickDetailInfo pickDetailInfo in pickDetailInfoList)
                    {
                        //1.验证Pick明细状态
                        if (pickDetailInfo.Status == PickDetailStatus.Picked)
                        {
                            //2.更新订单状态
                            List<OrderDetailInfo> orderDetailInfoList = orderDetailDA.GetOrderDetailListByOrderID(database, tran, pickDetailInfo.OrderID, dataBaseId, pubParasInfo);
                            // The order lines are re-read through the transaction for each pick
                            // detail, so a line already reduced for an earlier pick detail of the
                            // same order shows that reduction. The matching line is adjusted in
                            // memory only, and orderDetailInfo stays null if no LineID equals the
                            // pick's OrderLineID.
                            OrderDetailInfo orderDetailInfo = null;
                            for (int j = 0; j < orderDetailInfoList.Count; j++)
                            {
                                if (orderDetailInfoList[j].LineID == pickDetailInfo.OrderLineID)
                                {
                                    // Moving the pick quantity from picked back to allocated on
                                    // the in-memory line lets the line and order statuses below
                                    // reflect the reversal; for example, PickedQty 10,
                                    // AllocatedQty 0 and a pick of 4 give PickedQty 6 and
                                    // AllocatedQty 4.
                                    orderDetailInfoList[j].PickedQty = orderDetailInfoList[j].PickedQty - pickDetailInfo.Qty;
                                    orderDetailInfoList[j].AllocatedQty = orderDetailInfoList[j].AllocatedQty + pickDetailInfo.Qty;
                                    orderDetailInfo = orderDetailInfoList[j];
                                    break;
                                }
                            }
                            //3.插入回拣任务
                            InsertRevertPickTasks(database, tran, pickDetailInfo, pubParasInfo.UserID, dataBaseId);
                            //4.回退拣货明细
                            pickDetailDa.UpdatePickDetailStatusAndPickToLoc(database, tran, pickDetailInfo.PickDetailID, PickDetailStatus.New, pickDetailInfo.ToLoc, updatedBy, dataBaseId);

                            //5.1更新数据批次拣货数量
                            InvLotInfo invLotInfo = new InvLotInfo();
                            // The lot's picked quantity is reduced by the pick quantity; the
                            // picked weights are passed as zero.
                            invLotInfo.Lot = pickDetailInfo.Lot;
                            invLotInfo.UpdatedBy = updatedBy;
                            invLotInfo.PickedQty = pickDetailInfo.Qty * -1;
                            invLotInfo.PickedGrossWgt = 0;
                            invLotInfo.PickedNetWgt = 0;
                            invLotDA.UpdateInvLot(database, tran, invLotInfo, InvLotUpdateType.PickedQtyWgt, dataBaseId);

                            //5.2.更新数据批次从至库存移动
                            InvMovesInfo invMovesInfo = new InvMovesInfo();
                            // The move runs from the pick's ToLoc back to its Loc with the same
                            // lot, LPN, owner and SKU, so the picked quantity returns to the
                            // location it was picked from.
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
                            invMovesInfo.UpdatedBy = updatedBy;
                            // The same move object is reused below for the SKU-location move
                            // update.
                            invmgtBll.UpdateInvLotLocLpn4Moves(database, tran, invMovesInfo, InvMoveType.Move, dataBaseId);

                            //5.3更新数据批次库存分配量

                            InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                            invLotLocLpnInfo.Lot = pickDetailInfo.Lot;
                            invLotLocLpnInfo.Loc = pickDetailInfo.Loc;
                            invLotLocLpnInfo.LpnID = pickDetailInfo.LpnID;
                            // One object is passed to two calls. The first lowers the allocated
                            // quantity at Loc by the pick quantity; the second changes Loc to
                            // ToLoc and lowers the picked quantity there, while AllocatedQty keeps
                            // the negative value set for the first call.
                            invLotLocLpnInfo.AllocatedQty = pickDetailInfo.Qty * -1;
                            invLotLocLpnInfo.UpdatedBy = updatedBy;
                            invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo, InvLotLocLpnUpdateType.FromLocAllocatedQty, dataBaseId);

                            invLotLocLpnInfo.Loc = pickDetailInfo.ToLoc;
                            invLotLocLpnInfo.PickedQty = pickDetailInfo.Qty * -1;
                            invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpnInfo, InvLotLocLpnUpdateType.ToLocPickedQty, dataBaseId);

                            //5.4.更新数据储位商品库存分配量
                            invmgtBll.UpdateInvSkuLoc4Moves(database, tran, invMovesInfo, InvMoveType.Move, dataBaseId);

                            //5.5.更新库存
                            InvSkuLocInfo invSkuLocInfo = new InvSkuLocInfo();
                            invSkuLocInfo.Loc = pickDetailInfo.Loc;
                            invSkuLocInfo.SkuID = pickDetailInfo.SkuID;
                            invSkuLocInfo.OwnerID = pickDetailInfo.OwnerID;
                            invSkuLocInfo.UpdatedBy = updatedBy;
                            invSkuLocInfo.AllocatedQty = pickDetailInfo.Qty * -1;
                            // The same pair of reductions is made at SKU-location level: allocated
                            // quantity at Loc, then picked quantity at ToLoc.
                            invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo, InvSkuLocUpdateType.FromLocAllocatedQty, dataBaseId);
                            invSkuLocInfo.Loc = pickDetailInfo.ToLoc;
                            invSkuLocInfo.PickedQty = pickDetailInfo.Qty * -1;
                            invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLocInfo, InvSkuLocUpdateType.ToLocPickedQty, dataBaseId);

                            // The line status comes from the in-memory adjusted line, and the
                            // stored picked quantity is then lowered by the pick quantity through
                            // the PickedQty update type.
                            string orderDetailStatus = orderBll.GetOrderDetailStatus(orderDetailInfo);
                            orderDetailDA.UpdateOrderDetailStatusAndQty(database, tran, pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(), orderDetailStatus, pickDetailInfo.Qty * -1, updatedBy, OrderDetailUpdateType.PickedQty, dataBaseId);

                            // The order status is derived from the whole in-memory line list, and
                            // the same status is written to the order's wave detail before the
                            // wave status is recomputed.
                            string ordersStatus = ordersBll.GetOrderStatus(orderDetailInfoList);
                            ordersDA.UpdateOrdersStatus(database, tran, pickDetailInfo.OrderID, ordersStatus, updatedBy, dataBaseId);

                            waveDetailDA.UpdateWaveDetailStatusByOrderID(database, tran, pickDetailInfo.OrderID, ordersStatus, updatedBy, dataBaseId);
                            waveBll.UpdateWaveStatusByOrderID(database, tran, pickDetailInfo.OrderID);

                            // The sales-order line gets the new line status with quantity 0, and
                            // then the sales-order header is rolled up from all ONLINE orders with
                            // the same reference.
                            OrdersInfo ordersInfoRel = UpdateSalesOrderDetailStatusAndQty(database, tran, pickDetailInfo.OrderID, pickDetailInfo.OrderLineID.ToString(), orderDetailStatus, 0, dataBaseId, pubParasInfo);
                            UpdateSalesOrderStatus(database, tran, ordersInfoRel.OrderID, dataBaseId, pubParasInfo);

                            // Each reverted pick detail ID is appended with a trailing comma; for
                            // example, two reverted picks give "P1,P2,".
                            result += pickDetailInfo.PickDetailID + ",";
                        }
                    }
                    #endregion
                }
                // The commit runs only after every order has been processed; on failure all
                // revert-pick tasks and quantity changes are rolled back together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WMSGlobal);
            }
            finally
            {
                conn.Close();
            }
            #endregion

            return result;
        }
        
        /// <summary>
        /// Returns the PICK_DETAIL_ID values of the order's pick details that the data layer
        /// reports as not yet printed for shipping; this read uses no transaction.
        /// </summary>
        public List<string> GetUnPrintShippingPickDetailIDByOrderID(string orderID)
        {
            List<string> pickDetailIDList = new List<string>();
            DataSet ds = pickDetailDa.GetUnPrintShippingPickDetailIDByOrderID(orderID, dataBaseID[0]);
            // A null DataSet, a DataSet with no table, or a table with no rows gives an empty
            // list.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    pickDetailIDList.Add(dr["PICK_DETAIL_ID"].ToString());
                }
            }
            return pickDetailIDList;
        }

        /// <summary>
        /// Assigns a carrier to each given order from the distribution range that matches its city,
        /// county and province, all in one transaction, and returns each order ID whose update
        /// changed at least one row, followed by a comma.
        /// </summary>
        public string ShippingCarriersAssigned(List<string> orderID)
        {
            string result = string.Empty;
            string dataBaseId = dataBaseID[0];//数据库链接ID
            #region tran            
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                for (int i = 0; i < orderID.Count; i++)
                {
                    #region 根据ORDER_ID获取ORDER信息
                    // The order is read without the transaction, while the range lookup and
                    // carrier update below run inside it; an order that is not found is skipped.
                    OrdersInfo ordersInfo = ordersDA.GetOrdersByID(orderID[i], dataBaseId, pubParasInfo);
                    #endregion
                    #region 根据ORDER信息获取物流公司信息并更新物流公司信息
                    if (ordersInfo != null)
                    {
                        // The range is looked up by city, county and province; when no range
                        // matches, the order is left unchanged and is not listed.
                        DistributionRangeInfo distributionRangeInfo = iDistributionRangeDA.GetDistributionRangeInfoByShipping(database, tran, ordersInfo.CCity, ordersInfo.CCounties, ordersInfo.CProv, dataBaseId);
                        if (distributionRangeInfo != null)
                        {
                            // CarrierID is used first; when it is null or empty, the range's
                            // AlternateCarrierID is used instead. For example, CarrierID "" with
                            // AlternateCarrierID "X" assigns X.
                            string carrierID = string.IsNullOrEmpty(distributionRangeInfo.CarrierID)? distributionRangeInfo.AlternateCarrierID : distributionRangeInfo.CarrierID;
                            // An order is listed only when the update reports more than zero
                            // affected rows.
                            if (ordersDA.UpdateOrderCarrierIDByOrderID(database, tran, orderID[i], carrierID, pubParasInfo.UserID, dataBaseId) > 0)
                            {
                                result += orderID[i] + ",";
                            }
                        }
                    }
                    #endregion
                }
                // All carrier updates commit together, and a failure on any order rolls back the
                // updates for every order.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WMSGlobal);
            }
            finally
            {
                conn.Close();
            }
            #endregion
            return result;
        }        
        #endregion
    }
}
