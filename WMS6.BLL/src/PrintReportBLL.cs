/*
 * Supplies the data sets behind printed warehouse reports. Each public method forwards its key (a
 * receipt, order, wave, movement, shipping, adjustment or load ID) together with the shared
 * printReportsInfo to the print-report data-access object and returns its result. The
 * PrintReportsInfo constructor resolves the warehouse to database IDs and writes the first one
 * into WhLoignID on that object, which is how the queries and status updates learn their database.
 * Two count-sheet methods also change state: after fetching, they mark the physical count request
 * and its tags as Printed when the request was New or CReleased.
 */
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.IDAL;

namespace WMS6.BLL
{
    public class PrintReportBLL
    {
        /// <summary>
        /// Static data-access objects, created once by the DataAccess factory and shared by every
        /// instance.
        /// </summary>
        private static readonly IPrintReportDA printReportDA = DataAccess.CreatePrintReportDA();
        private static readonly IPhysicalRequestDA RequestDA = DataAccess.CreatePhysicalRequestDA();
        private static readonly IPhysicalTagDA TagDA = DataAccess.CreatePhysicalTagDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly ICycleCountCriteriaDA cycleCountCriteriaDA = DataAccess.CreateCycleCountCriteriaDA();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly IPrintControlDA printControlDA = DataAccess.CreatePrintControlDA();

        /// <summary>
        /// Database IDs from the warehouse code. This is null after the parameterless constructor
        /// or when the code is empty or unresolved. Only element 0 is read, and it is copied into
        /// WhLoignID.
        /// </summary>
        private List<string> dataBaseID;

        private InboundHelper inboundHelper = new InboundHelper();
        #region 构造函数
        /// <summary>
        /// Context passed to every report query. Only the PrintReportsInfo constructor sets it, and
        /// only when the warehouse resolves; otherwise it stays null and is passed to the
        /// data-access layer as null.
        /// </summary>
        private PrintReportsInfo printReportsInfo = null;

        /// <summary>
        /// Leaves dataBaseID and printReportsInfo null.
        /// </summary>
        public PrintReportBLL()
        {
        }

        /// <summary>
        /// Resolves the database IDs but never sets printReportsInfo, so report calls made through
        /// this constructor pass null context.
        /// </summary>
        public PrintReportBLL(string currentWH)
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

        public PrintReportBLL(PrintReportsInfo tempPrintReportsInfo)
        {

            // tempPrintReportsInfo is dereferenced without a null check. Alert C002 (empty
            // warehouse) and alert C001 (unresolved warehouse) both use its UserLanguage.
            if (!string.IsNullOrEmpty(tempPrintReportsInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPrintReportsInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPrintReportsInfo.UserLanguage);
                }
                else
                {
                    printReportsInfo = new PrintReportsInfo();
                    printReportsInfo = tempPrintReportsInfo;
                    // The instance keeps the caller's object and sets WhLoignID to the first
                    // database ID. GetPrintPCMaintenance and GetPrintPCReview pass that value as
                    // the target database for their status updates.
                    printReportsInfo.WhLoignID = dataBaseID[0];
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPrintReportsInfo.UserLanguage);
            }

        }
        #endregion

        /// <summary>
        /// 查询打印采购入库单需要数据
        /// </summary>
        /// <param name="poID">采购单ID</param>
        /// <returns>打印采购入库单数据集</returns>
        public DataSet GetPrintPurchaseOrderInfo(string poID)
        {
            // A direct pass-through, as are most methods below. None of them checks its key, so an
            // empty or unknown ID reaches the data-access layer unchanged.
            return printReportDA.GetPrintPurchaseOrderInfo(poID, printReportsInfo);
        }

        /// <summary>
        /// 根据订单号搜索对应的数据(打印出库单/订单执行表)
        /// </summary>
        /// <param name="orderID">订单号</param>
        public DataSet GetPrintSalesOrderInfo(string orderID)
        {
            return printReportDA.GetPrintSalesOrderInfo(orderID, printReportsInfo);
        }

        /// <summary>
        /// 按入库单ID查询入库单(入库单表、入库单明细表)信息转换成报表所需的数据格式(DataSet)
        /// </summary>
        /// <param name="receiptID">入库单ID</param>
        public DataSet GetPrintReceiptInfo(string receiptID)
        {
            // GetPrintAllocation, GetPrintReceiptHistoryInfo and GetPrintQCReportInfo take the
            // same receipt ID but each calls its own data-access method.
            return printReportDA.GetPrintReceiptInfo(receiptID, printReportsInfo);
        }

        public DataSet GetPrintAllocation(string receiptID)
        {
            return printReportDA.GetPrintAllocation(receiptID, printReportsInfo);
        }

        public DataSet GetPrintReceiptHistoryInfo(string receiptID)
        {
            return printReportDA.GetPrintReceiptHistoryInfo(receiptID, printReportsInfo);
        }

        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintOutboundInfo(string OrderID)
        {
            // GetPrintOutboundInfo and GetPrintOutboundListInfo share the order ID key but call
            // different data-access methods.
            return printReportDA.GetPrintOutboundInfo(OrderID, printReportsInfo);
        }

        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintOutboundListInfo(string OrderID)
        {
            return printReportDA.GetPrintOutboundListInfo(OrderID, printReportsInfo);
        }

        /// <param name="waveID">波次ID</param>
        /// <param name="orderIDs">订单ID</param>
        public DataSet GetPrintBatchOutboundListReport(string waveID, string orderIDs)
        {
            // orderIDs is a single string, passed on unchanged beside the wave ID; any splitting
            // of it is left to the data-access method.
            return printReportDA.GetPrintBatchOutboundListReport(waveID, orderIDs, printReportsInfo);
        }

        /// <param name="orderID">订单ID</param>
        public DataSet GetPrintCommoditySignoff(string orderID)
        {
            return printReportDA.GetPrintCommoditySignoffInfo(orderID, printReportsInfo);
        }

        /// <param name="receiptID">入库单号</param>
        /// <param name="taskDetailIDs">任务号</param>
        public DataSet GetPrintPutAwayReportInfo(string receiptID, List<string> taskDetailIDs)
        {
            // The receipt ID and the list of task detail IDs are both forwarded unchanged.
            DataSet ds = printReportDA.GetPrintPutawayReportInfo(receiptID, taskDetailIDs, printReportsInfo);
            return ds;
        }

        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintPickListReportInfo(string OrderID)
        {
            return printReportDA.GetPrintPickListReportInfo(OrderID, printReportsInfo);
        }

        /// <summary>
        /// 获取出库单按人员Group之后的拣货单报表
        /// </summary>
        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintPickWorkReportInfo(string OrderID)
        {
            // Calls a separate data-access method from GetPrintPickListReportInfo above, with the
            // same order ID.
            return printReportDA.GetPrintPickWorkReportInfo(OrderID, printReportsInfo);
        }

        /// <summary>
        /// 获取批量拣货明细报表
        /// </summary>
        public DataSet GetPrintBatchPickAdviceReport(string waveID)
        {
            return printReportDA.GetPrintBatchPickAdviceReport(waveID, printReportsInfo);
        }

        //通过批量一键拣货的订单ID获取批量拣货单
        public DataSet GetPrintBatchPickAdviceReportByOrders(string orderIDs)
        {
            // Takes a single orderIDs string rather than a wave ID, calling the order-based
            // variant of the batch pick advice query.
            return printReportDA.GetPrintBatchPickAdviceReportByOrders(orderIDs, printReportsInfo);
        }

        /// <summary>
        /// 获取拣货报表
        /// </summary>
        public DataSet GetPrintPickReportInfo(string OrderID)
        {
            return printReportDA.GetPrintPickReportInfo(OrderID, printReportsInfo);
        }

        /// <summary>
        /// 波次拣货单(是否按收货人排序)
        /// </summary>
        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintBatchPickListReportInfo(string OrderID)
        {
            return printReportDA.GetPrintBatchPickListReportInfo(OrderID, printReportsInfo);
        }

        /// <summary>
        /// 集约拣货单
        /// </summary>
        /// <param name="detailID">明细ID</param>
        public DataSet GetPrintMergePickListReportInfo(string waveID, string descr, string detailID)
        {
            // The result comes from the merge pick-list detail query keyed by detailID.
            DataSet resultDataSet = printReportDA.GetPrintMergePickListDetailReportInfo(detailID, printReportsInfo);
            return resultDataSet;
        }

        /// <summary>
        /// 获取拣货分拨单
        /// </summary>
        public DataSet GetPrintPickDivideReport(string waveID, string orderIDs)
        {
            // Shares the wave ID plus orderIDs string signature with
            // GetPrintBatchShippingOrderReport below.
            return printReportDA.GetPrintPickDivideReport(waveID, orderIDs, printReportsInfo);
        }

        /// <param name="waveID">波次ID</param>
        public DataSet GetPrintBatchShippingOrderReport(string waveID, string orderIDs)
        {
            return printReportDA.GetPrintBatchShippingOrderReport(waveID, orderIDs, printReportsInfo);
        }

        /// <param name="waveIDs">波次ID</param>
        public DataSet GetPrintWaveShipmentReport(string waveIDs)
        {
            // waveIDs is one string that may name several waves, passed on as given.
            return printReportDA.GetPrintWaveShipmentReport(waveIDs, printReportsInfo);
        }

        /// <param name="orderID">订单ID</param>
        public DataSet GetEncasingNote(string orderID)
        {
            return printReportDA.GetEncasingNote(orderID, printReportsInfo);
        }

        /// <param name="orderID">订单ID</param>
        public DataSet GetEncasingDetailNote(string orderID, string containerID)
        {
            // Narrows the encasing note to one container by adding containerID to the order ID.
            return printReportDA.GetEncasingDetailTitle(orderID, containerID, printReportsInfo);
        }

        /// <param name="PhysicalRequestID">盘库任务单ID</param>
        /// <param name="OnlyNonEmptyLoc">是否仅打印非空缺库位</param>
        public DataSet GetPrintPCMaintenance(string PhysicalRequestID, string OnlyNonEmptyLoc)
        {
            // The count sheet is fetched first; then STATUS is read from the first row of the
            // first table. A null or empty result skips the status step and is returned as it is.
            DataSet ds = printReportDA.GetPrintPCMaintenanceList(PhysicalRequestID, OnlyNonEmptyLoc, printReportsInfo);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string stu = ds.Tables[0].Rows[0]["STATUS"].ToString();
                // Only a request in New or CReleased status moves to Printed; other statuses are
                // left alone. Both the request and its tags are updated, using WhLoignID as the
                // database.
                if (stu == PhysicalRequestStatus.New || stu == PhysicalRequestStatus.CReleased)
                {
                    // These two updates are separate calls with no shared transaction, and they
                    // run after the sheet data has already been read.
                    RequestDA.UpdatePhysicalRequestStatus(PhysicalRequestID, PhysicalRequestStatus.Printed, printReportsInfo.WhLoignID);
                    TagDA.UpdatePhysicalTagStatus(PhysicalRequestID, PhysicalRequestStatus.Printed, printReportsInfo.WhLoignID);
                }
            }
            return ds;
        }

        /// <param name="PhysicalRequestID">盘库任务单ID</param>
        /// <param name="OnlyNonEmptyLoc">是否仅打印非空缺库位</param>
        public DataSet GetPrintPCReview(string PhysicalRequestID, string OnlyNonEmptyLoc)
        {
            // Applies the same fetch-then-mark rule as GetPrintPCMaintenance to the review sheet.
            DataSet ds = printReportDA.GetPrintPCReview(PhysicalRequestID, OnlyNonEmptyLoc, printReportsInfo);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string stu = ds.Tables[0].Rows[0]["STATUS"].ToString();
                if (stu == PhysicalRequestStatus.New || stu == PhysicalRequestStatus.CReleased)
                {
                    RequestDA.UpdatePhysicalRequestStatus(PhysicalRequestID, PhysicalRequestStatus.Printed, printReportsInfo.WhLoignID);
                    TagDA.UpdatePhysicalTagStatus(PhysicalRequestID, PhysicalRequestStatus.Printed, printReportsInfo.WhLoignID);
                }
            }
            return ds;
        }

        /// <summary>
        /// 按Release_ID查询盘点信息(CYCLE_COUNT_CRITERIA、PHYSICAL_RELEASE、PHYSICAL_REQUEST)信息转换成报表所需的数据格式(DataSet)
        /// </summary>
        /// <param name="releaseID">releaseID</param>
        public DataSet GetPrintCycleCountByReleaseID(string releaseID)
        {
            // The cycle count release ID is forwarded as given.
            return printReportDA.GetPrintCycleCountByReleaseID(releaseID, printReportsInfo);
        }

        /// <summary>
        /// 通过装车单ShippingID找到对应的装车打印单
        /// </summary>
        /// <param name="shippingID">装车单ID</param>
        public DataSet GetPringShippingOrderByShippingID(string shippingID, List<string> pickDetailIDs)
        {
            // The pick detail ID list travels with the shipping ID to GetShippingOrderRptInfoByID.
            return printReportDA.GetShippingOrderRptInfoByID(shippingID, pickDetailIDs, printReportsInfo);
        }

        public DataSet GetPrintOrderMovementInfo(string movementID)
        {
            return printReportDA.GetPrintOrderMovementInfo(movementID, printReportsInfo);
        }

        public DataSet GetPrintLpnLabelInfo(string Lpns)
        {
            // Lpns is one string, passed through unchanged to the label query.
            return printReportDA.GetPrintLpnLabelInfo(Lpns, printReportsInfo);
        }

        public DataSet GetPrintQCReportInfo(string receiptID)
        {
            return printReportDA.GetPrintQCReportInfo(receiptID, printReportsInfo);
        }


        /// <param name="OrderID">订单ID</param>
        public DataSet GetPrintKittingWorkReportInfo(string OrderID)
        {
            // Keyed by order ID, like the pick work report above.
            return printReportDA.GetPrintKittingWorkReportInfo(OrderID, printReportsInfo);
        }


        public DataSet GetPrintReceivableBillByReceiptID(string receiptID)
        {
            // Receivable and payment bills come in pairs keyed by receipt, order or movement ID.
            // Each pair uses the same key with two distinct data-access methods.
            return printReportDA.GetPrintReceivableBillByReceiptID(receiptID, printReportsInfo);
        }
        public DataSet GetPrintPaymentBillByReceiptID(string receiptID)
        {
            return printReportDA.GetPrintPaymentBillByReceiptID(receiptID, printReportsInfo);
        }
        public DataSet GetPrintReceivableBillByOrderID(string orderID)
        {
            return printReportDA.GetPrintReceivableBillByOrderID(orderID, printReportsInfo);
        }
        public DataSet GetPrintPaymentBillByOrderID(string orderID)
        {
            return printReportDA.GetPrintPaymentBillByOrderID(orderID, printReportsInfo);
        }
        public DataSet GetPrintReceivableBillByMovementID(string movementID)
        {
            return printReportDA.GetPrintReceivableBillByMovementID(movementID, printReportsInfo);
        }
        public DataSet GetPrintPaymentBillByMovementID(string movementID)
        {
            return printReportDA.GetPrintPaymentBillByMovementID(movementID, printReportsInfo);
        }
        public DataSet GetPrintImportReceipt(string receiptID)
        {
            return printReportDA.GetPrintImportReceipt(receiptID, printReportsInfo);
        }
        public DataSet GetPrintInventoryAdjustment(string adjustmentID)
        {
            // Keyed by inventory adjustment ID and forwarded unchanged.
            return printReportDA.GetPrintInventoryAdjustment(adjustmentID, printReportsInfo);
        }

        /// <summary>
        /// 码头通知配载单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        public DataSet GetPrintCarNoticeSet(string orderID)
        {
            // Keyed by order ID, unlike GetPrintLoading below, which is keyed by load ID.
            return printReportDA.GetPrintCarNoticeSet(orderID, printReportsInfo);
        }

        //确定配载单 方法
        public DataSet GetPrintLoading(string loadID)
        {
            return printReportDA.GetPrintLoading(loadID, printReportsInfo);
        }
    }
}
