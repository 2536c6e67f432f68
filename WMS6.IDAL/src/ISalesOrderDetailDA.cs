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
    /// Data access of sales order detail rows.
    /// </summary>
    public interface ISalesOrderDetailDA
    {
        /// <summary>
        /// Returns true when the sales order detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckSalesOrderDetailIDUnique(DbConnection conn, DbTransaction tran, string orderID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes the sales order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteSalesOrderDetail(DataBase dataBase, DbTransaction tran, string orderIDs, List<string> lineIDs, string whLoginID);

        /// <summary>
        /// Deletes the sales order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteSalesOrderDetail(DbConnection conn, DbTransaction tran, List<string> dataBaseID, string whLoginID);

        /// <summary>
        /// Gets all order detail unshipping amount.
        /// </summary>
        decimal GetAllOrderDetailUnshippingAmount(string ownerID, string whLoginID);

        /// <summary>
        /// Gets owner all inv deposit.
        /// </summary>
        decimal GetOwnerAllInvDeposit(string ownerID, string whLoginID);

        /// <summary>
        /// Gets sales order detail by ID inside the given transaction.
        /// </summary>
        SalesOrderDetailInfo GetSalesOrderDetailByID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sales order detail by ID.
        /// </summary>
        SalesOrderDetailInfo GetSalesOrderDetailByID(string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sales order detail by ID.
        /// </summary>
        List<SalesOrderDetailInfo> GetSalesOrderDetailByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sales order detail by ID inside the given transaction.
        /// </summary>
        List<SalesOrderDetailInfo> GetSalesOrderDetailByID(DbConnection conn, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts a sales order detail row inside the given transaction.
        /// </summary>
        int InsertSalesOrderDetail(DataBase dataBase, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts a sales order detail row inside the given transaction.
        /// </summary>
        int InsertSalesOrderDetail(DbConnection conn, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a sales order detail row inside the given transaction.
        /// </summary>
        int UpdateSalesOrderDetail(DataBase dataBase, DbTransaction tran, SalesOrderDetailInfo salesOrderDetailInfo, string whLoginID);

        /// <summary>
        /// Updates sales order detail status.
        /// </summary>
        void UpdateSalesOrderDetailStatus(string orderID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order detail status and qty.
        /// </summary>
        void UpdateSalesOrderDetailStatusAndQty(string orderID, string lineID, string status, decimal qty, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order detail status and qty inside the given transaction.
        /// </summary>
        void UpdateSalesOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string referenceNum, string lineID, string status, decimal qty, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order detail status and qty inside the given transaction.
        /// </summary>
        void UpdateSalesOrderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string referenceNum, string lineID, string status, decimal shippedqty, decimal isSubSkuQty, string userID, string whLoginID);
    }
}
