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
    /// Data access of sales order rows.
    /// </summary>
    public interface ISalesOrderDA
    {
        /// <summary>
        /// Returns true when the sales order ID already exists.
        /// </summary>
        bool CheckSalesOrderIDUnique(string referenceNum, string whLoginID);

        /// <summary>
        /// Returns true when the sales order ID already exists inside the given transaction.
        /// </summary>
        bool CheckSalesOrderIDUnique(DataBase dataBase, DbTransaction tran, string referenceNum, string whLoginID);

        /// <summary>
        /// Returns true when the sales order ID already exists inside the given transaction.
        /// </summary>
        bool CheckSalesOrderIDUnique(DbConnection conn, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Deletes the sales order rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteSalesOrder(DbConnection conn, DbTransaction tran, List<string> orderID, string whLoginID);

        /// <summary>
        /// Gets sales order by ID.
        /// </summary>
        SalesOrderInfo GetSalesOrderByID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets sales order by ID inside the given transaction.
        /// </summary>
        SalesOrderInfo GetSalesOrderByID(DbConnection conn, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the sales order rows that match the query conditions.
        /// </summary>
        DataSet GetSalesOrderByQueryList(List<string> queryConditionList, SalesOrderQueryEntity salesOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts a sales order row inside the given transaction.
        /// </summary>
        int InsertSalesOrder(DbConnection conn, DbTransaction tran, SalesOrderInfo salesOrderInfo, string whLoginID);

        /// <summary>
        /// Updates a sales order row inside the given transaction.
        /// </summary>
        int UpdateSalesOrder(DbConnection conn, DbTransaction tran, SalesOrderInfo salesOrderInfo, string whLoginID);

        /// <summary>
        /// Updates sales order status.
        /// </summary>
        void UpdateSalesOrderStatus(string orderID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order status inside the given transaction.
        /// </summary>
        void UpdateSalesOrderStatus(DataBase dataBase, DbTransaction tran, string referenceNum, string salesOrderStatus, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order status inside the given transaction.
        /// </summary>
        void UpdateSalesOrderStatus(DbConnection conn, DbTransaction tran, string orderID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates sales order submitted.
        /// </summary>
        void UpdateSalesOrderSubmitted(string orderID, string userID, string whLoginID);
    }
}
