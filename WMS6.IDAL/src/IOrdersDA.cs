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
    /// Data access of orders rows.
    /// </summary>
    public interface IOrdersDA
    {
        /// <summary>
        /// Returns true when the orders ID already exists.
        /// </summary>
        bool CheckOrdersIDUnique(string orderID, string whLoginID);

        /// <summary>
        /// Returns true when the orders ID already exists inside the given transaction.
        /// </summary>
        bool CheckOrdersIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Deletes the orders rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteOrders(DbConnection conn, DbTransaction tran, List<string> delOrdersList, List<string> dataBaseID);

        /// <summary>
        /// Deletes the orders rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteOrders(DataBase dataBase, DbTransaction tran, List<string> orderID, List<string> dataBaseID);

        /// <summary>
        /// Gets order line i ds by order ID.
        /// </summary>
        List<string> GetOrderLineIDsByOrderID(string orderID, string whLoginID);

        /// <summary>
        /// Gets order list by reference num and type.
        /// </summary>
        List<OrdersInfo> GetOrderListByReferenceNumAndType(string referenceNum, string type, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order list by reference num and type inside the given transaction.
        /// </summary>
        List<OrdersInfo> GetOrderListByReferenceNumAndType(DataBase dataBase, DbTransaction tran, string referenceNum, string type, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order status by order detail status.
        /// </summary>
        DataSet GetOrderStatusByOrderDetailStatus(string orderID, string whLoginID);

        /// <summary>
        /// Gets orders by CRID.
        /// </summary>
        List<OrdersInfo> GetOrdersByCRID(string orderID, string ownerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by external ID.
        /// </summary>
        OrdersInfo GetOrdersByExternalID(string externalID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by external ID inside the given transaction.
        /// </summary>
        OrdersInfo GetOrdersByExternalID(DataBase dataBase, DbTransaction tran, string externalID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by ID.
        /// </summary>
        OrdersInfo GetOrdersByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by ID inside the given transaction.
        /// </summary>
        OrdersInfo GetOrdersByID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the orders rows that match the query conditions.
        /// </summary>
        DataSet GetOrdersByQueryList(List<string> lstWhere, OrdersQueryEntity queryBase, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by reference num and type inside the given transaction.
        /// </summary>
        List<OrdersInfo> GetOrdersByReferenceNumAndType(DbConnection conn, DbTransaction tran, string orderID, string type, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets shipping review by order ID.
        /// </summary>
        OrdersInfo GetShippingReviewByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets shipping weight by order ID.
        /// </summary>
        OrdersInfo GetShippingWeightByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets unit price and po ID by lot for shipping inside the given transaction.
        /// </summary>
        DataSet GetUnitPriceAndPoIDByLot4Shipping(DataBase dataBase, DbTransaction tran, string lot, string whLoginID);

        /// <summary>
        /// Inserts a orders row inside the given transaction.
        /// </summary>
        int InsertOrders(DataBase dataBase, DbTransaction tran, OrdersInfo ordersInfo, string whLoginID);

        /// <summary>
        /// Updates external order ID by DI dcr.
        /// </summary>
        void UpdateExternalOrderIDByDIDcr(string declarationsID, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates external order ID by DI dcr inside the given transaction.
        /// </summary>
        void UpdateExternalOrderIDByDIDcr(DataBase dataBase, DbTransaction tran, string declarationsID, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates order actual ship date by order ID inside the given transaction.
        /// </summary>
        void UpdateOrderActualShipDateByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string actualShipDate, string userID, string whLoginID);

        /// <summary>
        /// Updates order batch flag inside the given transaction.
        /// </summary>
        void UpdateOrderBatchFlag(DataBase dataBase, DbTransaction tran, string batchFlag, string orderID, string whLoginID);

        /// <summary>
        /// Updates order carrier ID by order ID inside the given transaction.
        /// </summary>
        int UpdateOrderCarrierIDByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string carrierID, string userID, string whLoginID);

        /// <summary>
        /// Updates order tracking inside the given transaction.
        /// </summary>
        int UpdateOrderTracking(DataBase dataBase, DbTransaction tran, string orderIDList, string ordersStatus, string operators, DateTime operatingDate, string abnormal, string handling, string userID, string whLoginID);

        /// <summary>
        /// Updates a orders row.
        /// </summary>
        int UpdateOrders(OrdersInfo ordersInfo, string whLoginID);

        /// <summary>
        /// Updates a orders row inside the given transaction.
        /// </summary>
        int UpdateOrders(DataBase dataBase, DbTransaction tran, OrdersInfo ordersInfo, string whLoginID);

        /// <summary>
        /// Updates orders by shipping weight.
        /// </summary>
        int UpdateOrdersByShippingWeight(OrdersInfo ordersInfo, string whLoginID);

        /// <summary>
        /// Updates orders extern order ID by order ID.
        /// </summary>
        void UpdateOrdersExternOrderIDByOrderID(string orderID, string declarationsID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates orders is cancel.
        /// </summary>
        int UpdateOrdersIsCancel(string orderid, string isCancel, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates orders packing type.
        /// </summary>
        int UpdateOrdersPackingType(string orderID, string packingType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates orders status inside the given transaction.
        /// </summary>
        int UpdateOrdersStatus(DataBase dataBase, DbTransaction tran, string orderID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates orders status.
        /// </summary>
        int UpdateOrdersStatus(string orderID, string orderStatus, string updatedBy, string whLoginID);
    }
}
