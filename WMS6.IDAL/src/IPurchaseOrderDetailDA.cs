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
    /// Data access of purchase order detail rows.
    /// </summary>
    public interface IPurchaseOrderDetailDA
    {
        /// <summary>
        /// Returns true when the purchase order detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckPurchaseOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string poID, string lineID, string whLoginID);

        /// <summary>
        /// Returns true when the purchase order detail ID already exists.
        /// </summary>
        bool CheckPurchaseOrderDetailIDUnique(string poID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes the purchase order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeletePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, List<string> dataBaseID, List<string> dataBaseID2);

        /// <summary>
        /// Deletes the purchase order detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeletePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, List<string> poIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all purchase order detail rows.
        /// </summary>
        DataSet GetAllPurchaseOrderDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order detail by ID.
        /// </summary>
        PurchaseOrderDetailInfo GetPurchaseOrderDetailByID(string poID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order detail by ID inside the given transaction.
        /// </summary>
        PurchaseOrderDetailInfo GetPurchaseOrderDetailByID(DataBase dataBase, DbTransaction tran, string poIDs, string lineIDs, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order detail list by ID.
        /// </summary>
        List<PurchaseOrderDetailInfo> GetPurchaseOrderDetailListByID(string poID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets purchase order detail list by ID inside the given transaction.
        /// </summary>
        List<PurchaseOrderDetailInfo> GetPurchaseOrderDetailListByID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts a purchase order detail row inside the given transaction.
        /// </summary>
        int InsertPurchaseOrderDetail(DataBase dataBase, DbTransaction tran, PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts a purchase order detail row.
        /// </summary>
        int InsertPurchaseOrderDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Purchases order detail price changes inside the given transaction.
        /// </summary>
        void PurchaseOrderDetailPriceChanges(DataBase dataBase, DbTransaction tran, string poID, string poLineID, float price, float totalprice, string whLoginID, string userID);

        /// <summary>
        /// Updates a purchase order detail row inside the given transaction.
        /// </summary>
        int UpdatePurchaseOrderDetail(DataBase dataBase, DbTransaction tran, PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a purchase order detail row.
        /// </summary>
        int UpdatePurchaseOrderDetail(PurchaseOrderDetailInfo purchaseOrderDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates purchase order detail status inside the given transaction.
        /// </summary>
        void UpdatePurchaseOrderDetailStatus(DataBase dataBase, DbTransaction tran, string poIDs, string poStatus, string whLoginID, string userID);
    }
}
