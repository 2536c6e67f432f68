using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of order detail rows.
    /// </summary>
    public interface IOrderDetailDA
    {
        /// <summary>
        /// Returns true when the order detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID);

        /// <summary>
        /// Returns true when the order detail ID already exists.
        /// </summary>
        bool CheckOrderDetailIDUnique(string orderID, string lineID, string whLoginID);

        /// <summary>
        /// Returns true when the order detail sku exists.
        /// </summary>
        bool CheckOrderDetailSkuExist(string docID, string skuID, string whLoginID);

        /// <summary>
        /// Confirms picked.
        /// </summary>
        bool ConfirmPicked(PickDetailInfo pickDetailInfo, string whLoginID);

        /// <summary>
        /// Deletes the order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteOrderDetail(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> lineID, List<string> dataBaseID);

        /// <summary>
        /// Deletes the order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteOrderDetail(DbConnection conn, DbTransaction tran, List<string> delOrdersList, List<string> dataBaseID);

        /// <summary>
        /// Deletes the order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteOrderDetail(DataBase dataBase, DbTransaction tran, List<string> orderID, List<string> dataBaseID);

        /// <summary>
        /// Gets inv qty for allocate by strategy inside the given transaction.
        /// </summary>
        DataSet GetInvQty4AllocateByStrategy(DataBase dataBase, DbTransaction tran, string allocateStrategy, string lot, string uomQty, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets max order detail line ID inside the given transaction.
        /// </summary>
        int GetMaxOrderDetailLineID(DataBase dataBase, DbTransaction tran, string orderIDs, string whLoginID);

        /// <summary>
        /// Gets order billing order detail list info.
        /// </summary>
        List<BillingOrderDetailInfo> GetOrderBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID);

        /// <summary>
        /// Gets order detail by ID.
        /// </summary>
        OrderDetailInfo GetOrderDetailByID(string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail by ID inside the given transaction.
        /// </summary>
        OrderDetailInfo GetOrderDetailByID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the order detail rows that match the query conditions.
        /// </summary>
        DataSet GetOrderDetailByPagerQueryList(List<string> searchConditionList, OrderDetailQueryEntity orderDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail info by wave template.
        /// </summary>
        List<OrderDetailInfo> GetOrderDetailInfoByWaveTemplate(List<string> waveWhereStr, string maxOrders, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail list by order ID.
        /// </summary>
        List<OrderDetailInfo> GetOrderDetailListByOrderID(string orderID, string sqlString, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail list by order ID inside the given transaction.
        /// </summary>
        List<OrderDetailInfo> GetOrderDetailListByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail list by order ID.
        /// </summary>
        List<OrderDetailInfo> GetOrderDetailListByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order detail list by order ID and container ID.
        /// </summary>
        List<OrderDetailInfo> GetOrderDetailListByOrderIDAndContainerID(string orderID, string containerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order line ID by order ID for shipping.
        /// </summary>
        List<string> GetOrderLineIDByOrderID4Shipping(string orderID, string whLoginID);

        /// <summary>
        /// Gets total QTY price by order ID.
        /// </summary>
        List<string> GetTotalQTYPriceByOrderID(string orderID, string whLoginID);

        /// <summary>
        /// Inserts a order detail row inside the given transaction.
        /// </summary>
        int InsertOrderDetail(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID);

        /// <summary>
        /// Is copy order detail inside the given transaction.
        /// </summary>
        void IsCopyOrderDetail(DataBase dataBase, DbTransaction tran, string orderID, string oldOrderID, string userID, string whLoginID);

        /// <summary>
        /// Reverts order detail allocate.
        /// </summary>
        bool RevertOrderDetailAllocate(PickDetailInfo pickDetailInfo, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Reverts order detail pre allocate inside the given transaction.
        /// </summary>
        decimal RevertOrderDetailPreAllocate(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates order declaration qty by order ID line ID inside the given transaction.
        /// </summary>
        void UpdateOrderDeclarationQtyByOrderIDLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, decimal qty, string operation, string userID, string whLoginID);

        /// <summary>
        /// Updates a order detail row inside the given transaction.
        /// </summary>
        int UpdateOrderDetail(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID);

        /// <summary>
        /// Updates order detail actual ship date by order ID inside the given transaction.
        /// </summary>
        void UpdateOrderDetailActualShipDateByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string actualShipDate, string userID, string whLoginID);

        /// <summary>
        /// Updates order detail batch flag inside the given transaction.
        /// </summary>
        void UpdateOrderDetailBatchFlag(DataBase dataBase, DbTransaction tran, string batchFlag, string orderID, string orderLineID, string whLoginID);

        /// <summary>
        /// Updates order detail order tracking by ID inside the given transaction.
        /// </summary>
        void UpdateOrderDetailOrderTrackingByID(DataBase dataBase, DbTransaction tran, string orderIDList, string ordersStatus, string whLoginID);

        /// <summary>
        /// Updates order detail part lost by ID inside the given transaction.
        /// </summary>
        void UpdateOrderDetailPartLostByID(DataBase dataBase, DbTransaction tran, string orderIDList, List<string> lineID, List<decimal> numberLost, string whLoginID);

        /// <summary>
        /// Updates order detail status inside the given transaction.
        /// </summary>
        void UpdateOrderDetailStatus(DataBase dataBase, DbTransaction tran, string orderID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates order detail status.
        /// </summary>
        void UpdateOrderDetailStatus(string orderID, string lineID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates order detail status and qty.
        /// </summary>
        void UpdateOrderDetailStatusAndQty(string orderID, string lineID, string orderDetailStuats, decimal totalAllocatedQty, string updatedBy, string updateType, string whLoginID);

        /// <summary>
        /// Updates order detail status and qty inside the given transaction.
        /// </summary>
        void UpdateOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, decimal qty, string updatedBy, string updateType, string whLoginID);

        /// <summary>
        /// Updates a order detail UDF row inside the given transaction.
        /// </summary>
        void UpdateOrderDetailUDF(DataBase dataBase, DbTransaction tran, OrderDetailInfo orderDetailInfo, string whLoginID, PubParasInfo pubParasInfo);
    }
}
