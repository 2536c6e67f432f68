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
    /// Data access of receipt detail rows.
    /// </summary>
    public interface IReceiptDetailDA
    {
        /// <summary>
        /// Checks dim restriction by PA stratety inside the given transaction.
        /// </summary>
        object CheckDimRestrictionByPAStratety(DataBase dataBase, DbTransaction tran, string suggestLoc, string dimRestriction, string whLoginID);

        /// <summary>
        /// Checks loc by loc filter inside the given transaction.
        /// </summary>
        object CheckLocByLocFilter(DataBase dataBase, DbTransaction tran, string suggestLoc, string receiptID, string receiptLineID, string filterStatement, string whLoginID);

        /// <summary>
        /// Checks loc status limit by PA strategy inside the given transaction.
        /// </summary>
        object CheckLocStatusLimitByPAStrategy(DataBase dataBase, DbTransaction tran, string suggestLoc, string locStatusLimit, string whLoginID);

        /// <summary>
        /// Returns true when the receipt detail ID already exists.
        /// </summary>
        bool CheckReceiptDetailIDUnique(string receiptID, string receiptLineID, string whLoginID);

        /// <summary>
        /// Returns true when the receipt detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckReceiptDetailIDUnique(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID);

        /// <summary>
        /// Returns true when the receipt detail sku exists.
        /// </summary>
        bool CheckReceiptDetailSkuExist(string docID, string skuID, string whLoginID);

        /// <summary>
        /// Deletes the putaway task detail rows with the given IDs inside the given transaction.
        /// </summary>
        void DeletePutawayTaskDetail(DataBase dataBase, DbTransaction tran, string transID, string whLoginID);

        /// <summary>
        /// Deletes the receipt detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteReceiptDetail(DataBase dataBase, DbTransaction tran, List<string> receiptID, List<string> receiptLineID, string whLoginID);

        /// <summary>
        /// Deletes the receipt detail rows with the given IDs.
        /// </summary>
        int DeleteReceiptDetail(List<string> liststring, List<string> receiptLineID, string whLoginID);

        /// <summary>
        /// Deletes the receipt detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteReceiptDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all receipt detail rows.
        /// </summary>
        DataSet GetAllReceiptDetail(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets lot on loc inside the given transaction.
        /// </summary>
        DataSet GetLotOnLoc(DataBase dataBase, DbTransaction tran, string suggestLoc, string whLoginID);

        /// <summary>
        /// Gets mandatory lot attribute info inside the given transaction.
        /// </summary>
        DataSet GetMandatoryLotAttributeInfo(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets mandatory lot attribute info.
        /// </summary>
        DataSet GetMandatoryLotAttributeInfo(string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets next uncompleted receipt detail info.
        /// </summary>
        ReceiptDetailInfo GetNextUncompletedReceiptDetailInfo(string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pending put away task by trans ID.
        /// </summary>
        List<ReceiptPutawayInfo> GetPendingPutAwayTaskByTransID(string transID, string whLoginID);

        /// <summary>
        /// Gets the put away detail rows that match the query conditions.
        /// </summary>
        DataSet GetPutAwayDetailByPagerQueryList(List<string> whereList, PutawayDetailQueryEntity putawayDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets put away detail info list by ID.
        /// </summary>
        List<PutawayDetailInfo> GetPutAwayDetailInfoListByID(string recepitID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets put away loc by pa strategy inside the given transaction.
        /// </summary>
        DataSet GetPutAwayLocByPaStrategy(DataBase dataBase, DbTransaction tran, string strategyType, string zone, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets RF putaway detail info by lpn.
        /// </summary>
        List<RFPutawayDetailInfo> GetRFPutawayDetailInfoByLpn(string lpnID, string userID, string whLoginID);

        /// <summary>
        /// Gets receipt billing order detail list info.
        /// </summary>
        List<BillingOrderDetailInfo> GetReceiptBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID);

        /// <summary>
        /// Gets receipt detail by ID.
        /// </summary>
        ReceiptDetailInfo GetReceiptDetailByID(string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail by ID inside the given transaction.
        /// </summary>
        ReceiptDetailInfo GetReceiptDetailByID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the receipt detail rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptDetailByPagerQueryList(List<string> queryString, ReceiptDetailQueryEntity receiptDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the receipt detail rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptDetailByQueryList(List<string> whereList, ReceiptDetailQueryEntity info, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail info by sku ID desc created date.
        /// </summary>
        string GetReceiptDetailInfoBySkuIDDescCreatedDate(string ownerID, string skuID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by ID.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by ID inside the given transaction.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByID(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by po ID inside the given transaction.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByPoID(DataBase dataBase, DbTransaction tran, string poID, string poLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail list by where.
        /// </summary>
        List<ReceiptDetailInfo> GetReceiptDetailListByWhere(string receiptID, string where, string whLoginID, PubParasInfo pubParasInfo);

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
        /// Gets the receipt inquiry info rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptInquiryInfoByQueryEntity(List<string> whereList, ReceiptDetailQueryEntity info, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets received lpn count.
        /// </summary>
        DataSet GetReceivedLpnCount(string receiptID, string whLoginID);

        /// <summary>
        /// Gets received qty by receipt detail ID.
        /// </summary>
        decimal GetReceivedQtyByReceiptDetailID(string receiptID, string receiptLineID, string whLoginID);

        /// <summary>
        /// Gets sku on loc inside the given transaction.
        /// </summary>
        DataSet GetSkuOnLoc(DataBase dataBase, DbTransaction tran, string suggestLoc, string whLoginID);

        /// <summary>
        /// Gets un print putaway task ID by receipt ID.
        /// </summary>
        DataSet GetUnPrintPutawayTaskIDByReceiptID(string receiptID, string whLoginID);

        /// <summary>
        /// Inserts a receipt detail row.
        /// </summary>
        int InsertReceiptDetail(ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts a receipt detail row inside the given transaction.
        /// </summary>
        int InsertReceiptDetail(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Is copy receipt detail inside the given transaction.
        /// </summary>
        void IsCopyReceiptDetail(DataBase dataBase, DbTransaction tran, string receiptID, string oldReceiptID, string userID, string whLoginID);

        /// <summary>
        /// Receipts detail price changes inside the given transaction.
        /// </summary>
        void ReceiptDetailPriceChanges(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, double price, double totalPrice, string whLoginID, string userID);

        /// <summary>
        /// Updates putaway task detail status inside the given transaction.
        /// </summary>
        int UpdatePutawayTaskDetailStatus(DataBase dataBase, DbTransaction tran, string taskDetailID, string status, string finalLoc, string transID, string userID, string whLoginID);

        /// <summary>
        /// Updates receipt declaration qty by receipt ID line ID inside the given transaction.
        /// </summary>
        void UpdateReceiptDeclarationQtyByReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, decimal qty, string operation, string userID, string whLoginID);

        /// <summary>
        /// Updates a receipt detail row.
        /// </summary>
        int UpdateReceiptDetail(ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a receipt detail row inside the given transaction.
        /// </summary>
        int UpdateReceiptDetail(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID);

        /// <summary>
        /// Updates receipt detail status inside the given transaction.
        /// </summary>
        void UpdateReceiptDetailStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates receipt detail status for receiving inside the given transaction.
        /// </summary>
        void UpdateReceiptDetailStatus4Receiving(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID);
    }
}
