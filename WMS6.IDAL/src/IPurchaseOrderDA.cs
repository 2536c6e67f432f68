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
    /// Data access of purchase order rows.
    /// </summary>
    public interface IPurchaseOrderDA
    {
        /// <summary>
        /// Returns true when the purchase order ID already exists inside the given transaction.
        /// </summary>
        bool CheckPurchaseOrderIDUnique(DataBase dataBase, DbTransaction tran, string poID, string whLoginID);

        /// <summary>
        /// Deletes the purchase order rows with the given IDs inside the given transaction.
        /// </summary>
        int DeletePurchaseOrder(DataBase dataBase, DbTransaction tran, List<string> poIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all purchase order rows.
        /// </summary>
        DataSet GetAllPurchaseOrder(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order by ID inside the given transaction.
        /// </summary>
        PurchaseOrderInfo GetPurchaseOrderByID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order by ID.
        /// </summary>
        PurchaseOrderInfo GetPurchaseOrderByID(string poID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the purchase order rows that match the query conditions.
        /// </summary>
        DataSet GetPurchaseOrderByQueryList(List<string> purchaseOrderQueryList, PurchaseOrderQueryEntity tempPurchaseOrder, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts a purchase order row inside the given transaction.
        /// </summary>
        void InsertPurchaseOrder(DataBase dataBase, DbTransaction tran, PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a purchase order row.
        /// </summary>
        int UpdatePurchaseOrder(PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a purchase order row inside the given transaction.
        /// </summary>
        int UpdatePurchaseOrder(DataBase dataBase, DbTransaction tran, PurchaseOrderInfo purchaseOrderInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates purchase order status inside the given transaction.
        /// </summary>
        void UpdatePurchaseOrderStatus(DataBase dataBase, DbTransaction tran, string poIDs, string poStatus, string whLoginID, string userID);

        /// <summary>
        /// Updates purchase order status.
        /// </summary>
        void UpdatePurchaseOrderStatus(string poID, string poStatus, string whLoginID, string userID);
    }
}
