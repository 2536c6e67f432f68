using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for print report.</summary>
    public interface IPrintReportDA
    {
        /// <summary>Gets encasing detail title.</summary>
        DataSet GetEncasingDetailTitle(string orderID, string containerID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets encasing note.</summary>
        DataSet GetEncasingNote(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print allocation.</summary>
        DataSet GetPrintAllocation(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print batch outbound list report.</summary>
        DataSet GetPrintBatchOutboundListReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print batch pick advice report.</summary>
        DataSet GetPrintBatchPickAdviceReport(string waveID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print batch pick advice report by orders.</summary>
        DataSet GetPrintBatchPickAdviceReportByOrders(string orderIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print batch pick list report info.</summary>
        DataSet GetPrintBatchPickListReportInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print batch shipping order report.</summary>
        DataSet GetPrintBatchShippingOrderReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print car notice set.</summary>
        DataSet GetPrintCarNoticeSet(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print commodity signoff info.</summary>
        DataSet GetPrintCommoditySignoffInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print cycle count by release ID.</summary>
        DataSet GetPrintCycleCountByReleaseID(string releaseID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print import receipt.</summary>
        DataSet GetPrintImportReceipt(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print inventory adjustment.</summary>
        DataSet GetPrintInventoryAdjustment(string adjustmentID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print kitting work report info.</summary>
        DataSet GetPrintKittingWorkReportInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print loading.</summary>
        DataSet GetPrintLoading(string loadID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print lpn label info.</summary>
        DataSet GetPrintLpnLabelInfo(string lpns, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print merge pick list detail report info.</summary>
        DataSet GetPrintMergePickListDetailReportInfo(string detailID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print order movement info.</summary>
        DataSet GetPrintOrderMovementInfo(string movementID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print outbound info.</summary>
        DataSet GetPrintOutboundInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print outbound list info.</summary>
        DataSet GetPrintOutboundListInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print PC maintenance list.</summary>
        DataSet GetPrintPCMaintenanceList(string physicalRequestID, string onlyNonEmptyLoc, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print PC review.</summary>
        DataSet GetPrintPCReview(string physicalRequestID, string onlyNonEmptyLoc, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print payment bill by movement ID.</summary>
        DataSet GetPrintPaymentBillByMovementID(string movementID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print payment bill by order ID.</summary>
        DataSet GetPrintPaymentBillByOrderID(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print payment bill by receipt ID.</summary>
        DataSet GetPrintPaymentBillByReceiptID(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print pick divide report.</summary>
        DataSet GetPrintPickDivideReport(string waveID, string orderIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print pick list report info.</summary>
        DataSet GetPrintPickListReportInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print pick report info.</summary>
        DataSet GetPrintPickReportInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print pick work report info.</summary>
        DataSet GetPrintPickWorkReportInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print purchase order info.</summary>
        DataSet GetPrintPurchaseOrderInfo(string poID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print putaway report info.</summary>
        DataSet GetPrintPutawayReportInfo(string receiptID, List<string> taskDetailIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print QC report info.</summary>
        DataSet GetPrintQCReportInfo(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print receipt history info.</summary>
        DataSet GetPrintReceiptHistoryInfo(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print receipt info.</summary>
        DataSet GetPrintReceiptInfo(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print receivable bill by movement ID.</summary>
        DataSet GetPrintReceivableBillByMovementID(string movementID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print receivable bill by order ID.</summary>
        DataSet GetPrintReceivableBillByOrderID(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print receivable bill by receipt ID.</summary>
        DataSet GetPrintReceivableBillByReceiptID(string receiptID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print sales order info.</summary>
        DataSet GetPrintSalesOrderInfo(string orderID, PrintReportsInfo printReportsInfo);

        /// <summary>Gets print wave shipment report.</summary>
        DataSet GetPrintWaveShipmentReport(string waveIDs, PrintReportsInfo printReportsInfo);

        /// <summary>Gets shipping order rpt info by ID.</summary>
        DataSet GetShippingOrderRptInfoByID(string shippingID, List<string> pickDetailIDs, PrintReportsInfo printReportsInfo);
    }
}
