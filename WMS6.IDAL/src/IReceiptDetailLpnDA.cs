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
    /// Data access of receipt detail lpn rows.
    /// </summary>
    public interface IReceiptDetailLpnDA
    {
        /// <summary>
        /// Deletes the receipt detail lpn rows with the given IDs inside the given transaction.
        /// </summary>
        void DeleteReceiptDetailLpn(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Deletes the receipt detail lpn rows with the given IDs inside the given transaction.
        /// </summary>
        void DeleteReceiptDetailLpn(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID);

        /// <summary>
        /// Gets the receipt detail rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptDetailByPagerQueryList(List<string> queryString, ReceiptDetailQueryEntity receiptDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by po ID inside the given transaction.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByPoID(DataBase dataBase, DbTransaction tran, string poID, string poLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by where.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByWhere(string receiptID, string where, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail lpn by ID inside the given transaction.
        /// </summary>
        ReceiptDetailInfo GetReceiptDetailLpnByID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail lpn list by ID.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailLpnListByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail lpn list by ID inside the given transaction.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailLpnListByID(DataBase dataBase, DbTransaction tran, string tempID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail total expected and received qty inside the given transaction.
        /// </summary>
        DataSet GetReceiptDetailTotalExpectedAndReceivedQty(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID);

        /// <summary>
        /// Gets the receipt history rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptHistoryByPagerQueryList(List<string> queryString, ReceiptHistoryQueryEntity receiptHistoryQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt history info list by ID.
        /// </summary>
        List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByID(string recepitID, string whLoginID);

        /// <summary>
        /// Gets receipt history info list by where.
        /// </summary>
        List<ReceiptHistoryInfo> GetReceiptHistoryInfoListByWhere(string receiptID, string sql, string whLoginID);

        /// <summary>
        /// Inserts a receipt detail lpn row.
        /// </summary>
        int InsertReceiptDetailLpn(ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts a receipt detail lpn row inside the given transaction.
        /// </summary>
        int InsertReceiptDetailLpn(DataBase dataBase, DbTransaction tran, ReceiptDetailLpnInfo receiptDetailLpnInfo, string whLoginID);

        /// <summary>
        /// Is copy receipt detail lpn inside the given transaction.
        /// </summary>
        void IsCopyReceiptDetailLpn(DataBase dataBase, DbTransaction tran, string receiptID, string oldReceiptID, string userID, string whLoginID);

        /// <summary>
        /// Receipts detail lpn price changes inside the given transaction.
        /// </summary>
        void ReceiptDetailLpnPriceChanges(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, double price, double totalPrice, string whLoginID, string userID);

        /// <summary>
        /// Updates receipt declaration qty by receipt ID line ID inside the given transaction.
        /// </summary>
        void UpdateReceiptDeclarationQtyByReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, decimal qty, string operation, string userID, string whLoginID);

        /// <summary>
        /// Updates a receipt detail lpn row.
        /// </summary>
        int UpdateReceiptDetailLpn(ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a receipt detail lpn row inside the given transaction.
        /// </summary>
        int UpdateReceiptDetailLpn(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Updates receipt detail lpn status inside the given transaction.
        /// </summary>
        void UpdateReceiptDetailLpnStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates receipt detail status for receiving inside the given transaction.
        /// </summary>
        void UpdateReceiptDetailStatus4Receiving(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID);
    }
}
