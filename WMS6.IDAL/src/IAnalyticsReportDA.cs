using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for analytics report.</summary>
    public interface IAnalyticsReportDA
    {
        /// <summary>Gets ASN status rpt info.</summary>
        DataSet GetASNStatusRptInfo(List<string> conList, ASNStatusRptQueryEntity aSNStatusRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets adjust ment rpt data set.</summary>
        DataSet GetAdjustMentRptDataSet(List<string> conList, InvAdjustmentRptQueryEntity invAdjustmentRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets billing load detail rpt data set.</summary>
        DataSet GetBillingLoadDetailRptDataSet(List<string> conList, List<string> subConList, BillingLoadDetailRptQueryEntity billingLoadDetailRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing profit rpt data set.</summary>
        DataSet GetBillingProfitRptDataSet(List<string> conList, InvoiceRptQueryEntity invoiceRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets contract rpt data set.</summary>
        DataSet GetContractRptDataSet(List<string> conList, ContractRptQueryEntity contractRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets customer return detail rpt data set.</summary>
        DataSet GetCustomerReturnDetailRptDataSet(List<string> conList, CustomerReturnDetailRptQueryEntity customerReturnDetailRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets daily inv pallet rpt data set.</summary>
        DataSet GetDailyInvPalletRptDataSet(List<string> conList, DailyInvPalletRptQueryEntity dailyInvPalletRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets declaration early warning rpt data set.</summary>
        DataSet GetDeclarationEarlyWarningRptDataSet(List<string> conList, DeclarationEarlyWarningRptQueryEntity declarationEarlyWarningRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets declarations blanace rpt data set.</summary>
        DataSet GetDeclarationsBlanaceRptDataSet(List<string> conList, DeclarationsBlanaceRptQueryEntity declarationsBlanaceRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets declarations in out detail rpt data set.</summary>
        DataSet GetDeclarationsInOutDetailRptDataSet(List<string> conList, DeclarationsInOutDetailRptQueryEntity declarationsInOutDetailRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets declarations item no blanace rpt data set.</summary>
        DataSet GetDeclarationsItemNoBlanaceRptDataSet(List<string> conList, DeclarationsItemNoBlanaceRptQueryEntity declarationsItemNoBlanaceRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets delivery order rpt data set.</summary>
        DataSet GetDeliveryOrderRptDataSet(List<string> conList, DeliveryOrderRptQueryEntity deliveryOrderRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets diff count report list.</summary>
        DataSet GetDiffCountReportList(List<string> conList, DiffCountRptQueryEntity diffCountRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets employee work rpt data set.</summary>
        DataSet GetEmployeeWorkRptDataSet(List<string> conList, EmployeeWorkRptQueryEntity employeeWorkRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets empty location rpt info.</summary>
        DataSet GetEmptyLocationRptInfo(List<string> conList, EmptyLocationRptQueryEntity emptyLocationRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets export declarations rpt date set.</summary>
        DataSet GetExportDeclarationsRptDateSet(List<string> conList, ExportDeclarationsRptQueryEntity exportDeclarationsRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets finance in out stock detail rpt data set.</summary>
        DataSet GetFinanceInOutStockDetailRptDataSet(List<string> conList, FinanceInOutStockDetailRptQueryEntity financeInOutStockDetailRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets finance sales detail by date rpt data set.</summary>
        DataSet GetFinanceSalesDetailByDateRptDataSet(FinanceSalesDetailRptQueryEntiry financeSalesDetailRptQueryEntiry, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets finance sales detail rpt data set.</summary>
        DataSet GetFinanceSalesDetailRptDataSet(List<string> conList, FinanceSalesDetailRptQueryEntiry financeSalesDetailRptQueryEntiry, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets global history stock rpt data set.</summary>
        DataSet GetGlobalHistoryStockRptDataSet(List<string> conList, HistoryStockRptQueryEntity historyStockRptQueryEntity, List<string> wh_ids, PubParasInfo pubParasInfo);

        /// <summary>Gets global inventory rpt data set.</summary>
        DataSet GetGlobalInventoryRptDataSet(List<string> conList, GlobalInventoryRptQueryEntity globalInventoryRptQueryEntity, List<string> whID, PubParasInfo pubParasInfo);

        /// <summary>Gets history stock rpt data set.</summary>
        DataSet GetHistoryStockRptDataSet(List<string> conList, HistoryStockRptQueryEntity historyStockRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets idle inventory rpt data set.</summary>
        DataSet GetIdleInventoryRptDataSet(List<string> conList, IdleInventoryRptQueryEntiry idleInventoryRptQueryEntiry, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets import declarations rpt date set.</summary>
        DataSet GetImportDeclarationsRptDateSet(List<string> conList, ImportDeclarationsRptQueryEntity importDeclarationsRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets in out blanace rpt data set.</summary>
        DataSet GetInOutBlanaceRptDataSet(List<string> conList, InOutBlanaceRptQueryEntity inOutBlanaceRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets in out inv 2 rpt detail data set.</summary>
        DataSet GetInOutInv2RptDetailDataSet(List<string> conList, InOutStockRptDetailQueryEntity inOutStockRptDetailQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets in out inv rpt detail data set.</summary>
        DataSet GetInOutInvRptDetailDataSet(List<string> conList, InOutStockRptDetailQueryEntity inOutStockRptDetailQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets in out stock rpt detail info.</summary>
        DataSet GetInOutStockRptDetailInfo(List<string> conList, InOutStockRptDetailQueryEntity inOutStockRptDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets in out stock rpt info.</summary>
        DataSet GetInOutStockRptInfo(List<string> conList, InOutStockRptQueryEntity inOutStockRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets inv loc velde za rpt data set.</summary>
        DataSet GetInvLocVeldeZaRptDataSet(List<string> conList, InvLocVeldeZaRptQueryEntity invLocVeldeZaRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets invoice rpt 2 data set.</summary>
        DataSet GetInvoiceRpt2DataSet(List<string> conList, InvoiceRptQueryEntity invoiceRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets invoice rpt data set.</summary>
        DataSet GetInvoiceRptDataSet(List<string> conList, InvoiceRptQueryEntity invoiceRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets loading rpt data set.</summary>
        DataSet GetLoadingRptDataSet(List<string> conList, LoadingRptQueryEntity loadingRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets location rpt info.</summary>
        DataSet GetLocationRptInfo(List<string> conList, LocationRptQueryEntity locationRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets on the way order rpt data set.</summary>
        DataSet GetOnTheWayOrderRptDataSet(List<string> conList, OnTheWayOrderRptQueryEntity onTheWayOrderRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets operation log data set.</summary>
        DataSet GetOperationLogDataSet(List<string> conList, OperationLogQueryEntity operationLogQueryEntity, string whID, PubParasInfo pubParasInfo);

        /// <summary>Gets operator work rpt data set.</summary>
        DataSet GetOperatorWorkRptDataSet(List<string> conList, OperatorWorkRptQueryEntity operatorWorkRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets owner transfer rpt data set.</summary>
        DataSet GetOwnerTransferRptDataSet(List<string> conList, OwnerTransferRptQueryEntity ownerTransferRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets physical count report data set.</summary>
        DataSet GetPhysicalCountReportDataSet(List<string> conList, PhysicalCountDiffRptQueryEntity physicalCountDiffRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets physical count report list.</summary>
        DataSet GetPhysicalCountReportList(List<string> conList, PhysicalCountRptQueryEntity physicalCountRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets pick picking rpt info.</summary>
        DataSet GetPickPickingRptInfo(List<string> conList, PickingRptQueryEntity pickingRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets purchase plan rpt data set.</summary>
        DataSet GetPurchasePlanRptDataSet(List<string> conList, PurchasePlanRptQueryEntity purchasePlanRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets receipt detail rpt info.</summary>
        DataSet GetReceiptDetailRptInfo(List<string> conList, ReceiptDetailRptQueryEntity receiptDetailRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets receipt rpt info.</summary>
        DataSet GetReceiptRptInfo(List<string> conList, ReceiptRptQueryEntity receiptRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets rent wh detail rpt data set.</summary>
        DataSet GetRentWhDetailRptDataSet(List<string> conList, RentWhDetailRptQueryEntity rentWhDetailRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets safe inventory rpt info.</summary>
        DataSet GetSafeInventoryRptInfo(List<string> conList, SafeInventoryRptQueryEntity safeInventoryRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shelflife rpt info.</summary>
        DataSet GetShelflifeRptInfo(List<string> conList, ShelflifeRptQueryEntity shelflifeRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shipment order detail rpt info.</summary>
        DataSet GetShipmentOrderDetailRptInfo(List<string> conList, ShipmentOrderDetailRptQueryEntity shipmentOrderDetailRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shipment order rpt info.</summary>
        DataSet GetShipmentOrderRptInfo(List<string> conList, ShipmentOrderRptQueryEntity shipmentOrderRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shipment order rpt statistics.</summary>
        DataSet GetShipmentOrderRptStatistics(List<string> conList, ShipmentOrderRptQueryEntity shipmentOrderRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shipment order status rpt info.</summary>
        DataSet GetShipmentOrderStatusRptInfo(List<string> conList, ShipmentOrderStatusRptQueryEntity shipmentOrderStatusRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets shipment stat by customer rpt data set.</summary>
        DataSet GetShipmentStatByCustomerRptDataSet(List<string> conList, ShipmentStatByCustomerRptQueryEntity shipmentStatByCustomerRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets shipment stat by order rpt data set.</summary>
        DataSet GetShipmentStatByOrderRptDataSet(List<string> conList, ShipmentStatByOrderRptQueryEntity shipmentStatByOrderRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets shipment stat split customer rpt data set.</summary>
        DataSet GetShipmentStatSplitCustomerRptDataSet(List<string> conList, ShipmentStatSplitCustomerRptQueryEntity shipmentStatSplitCustomerRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets statement rpt data set.</summary>
        DataSet GetStatementRptDataSet(List<string> conList, StatementRptQueryEntity statementRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets stock rpt info.</summary>
        DataSet GetStockRptInfo(List<string> conList, StockRptQueryEntity stockRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets vendor return detail rpt data set.</summary>
        DataSet GetVendorReturnDetailRptDataSet(List<string> conList, VendorReturnDetailRptQueryEntity vendorReturnDetailRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets warehouse transfer rpt date set.</summary>
        DataSet GetWarehouseTransferRptDateSet(List<string> conList, WarehouseTransferRptQueryEntity warehouseTransferRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets work class rpt data set.</summary>
        DataSet GetWorkClassRptDataSet(List<string> conList, WorkClassRptQueryEntity workClassRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Global inventory with wh rpt data set.</summary>
        DataSet GlobalInventoryWithWHRptDataSet(List<string> conList, GlobalInventoryWithWHRptQueryEntity globalInventoryWithWHRptQueryEntity, List<string> whID, PubParasInfo pubParasInfo);

        /// <summary>Inserts backup history stock.</summary>
        int InsertBackupHistoryStock(DataBase dataBase, DbTransaction tran, List<string> lstParam, HistoryStockRptQueryEntity historyStockRptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);
    }
}
