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
    /// Data access of receipt rows.
    /// </summary>
    public interface IReceiptDA
    {
        /// <summary>
        /// Returns true when the receipt ID already exists inside the given transaction.
        /// </summary>
        bool CheckReceiptIDUnique(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID);

        /// <summary>
        /// Deletes the receipt rows with the given IDs inside the given transaction.
        /// </summary>
        void DeleteReceipt(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all receipt rows.
        /// </summary>
        DataSet GetAllReceipt(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the out receipt rows that match the query conditions.
        /// </summary>
        DataSet GetOutReceiptByQueryList(List<string> queryString, ReceiptQueryEntity receiptQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by CRID.
        /// </summary>
        List<ReceiptInfo> GetReceiptByCRID(string recepitID, string ownerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by external ID.
        /// </summary>
        ReceiptInfo GetReceiptByExternalID(string externalID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by external ID inside the given transaction.
        /// </summary>
        ReceiptInfo GetReceiptByExternalID(DataBase dataBase, DbTransaction tran, string externalID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by ID.
        /// </summary>
        ReceiptInfo GetReceiptByID(string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by ID inside the given transaction.
        /// </summary>
        ReceiptInfo GetReceiptByID(DataBase dataBase, DbTransaction tran, string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by po ID.
        /// </summary>
        ReceiptInfo GetReceiptByPoID(string poID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the receipt rows that match the query conditions.
        /// </summary>
        DataSet GetReceiptByQueryList(List<string> queryWhere, ReceiptQueryEntity receiptQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt by receipt ID.
        /// </summary>
        ReceiptInfo GetReceiptByReceiptID(string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets receipt detail LPN by receipt ID.
        /// </summary>
        ReceiptInfo GetReceiptDetailLPNByReceiptID(ReceiptInfo receiptInfo, string whLoginID);

        /// <summary>
        /// Inserts a receipt row inside the given transaction.
        /// </summary>
        void InsertReceipt(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID);

        /// <summary>
        /// Updates external receipt ID by DI dcr.
        /// </summary>
        void UpdateExternalReceiptIDByDIDcr(string declarationsID, string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates external receipt ID by DI dcr inside the given transaction.
        /// </summary>
        void UpdateExternalReceiptIDByDIDcr(DataBase dataBase, DbTransaction tran, string declarationsID, string receiptID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Updates a receipt row.
        /// </summary>
        int UpdateReceipt(ReceiptInfo receiptInfo, string whLoginID);

        /// <summary>
        /// Updates a receipt row inside the given transaction.
        /// </summary>
        int UpdateReceipt(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID);

        /// <summary>
        /// Updates receipt status.
        /// </summary>
        void UpdateReceiptStatus(string receiptID, string status, string whLoginID, string userID);

        /// <summary>
        /// Updates receipt status inside the given transaction.
        /// </summary>
        void UpdateReceiptStatus(DataBase dataBase, DbTransaction tran, string receiptID, string status, string whLoginID, string userID);

        /// <summary>
        /// Updates receipt status and date inside the given transaction.
        /// </summary>
        void UpdateReceiptStatusAndDate(DataBase dataBase, DbTransaction tran, string receiptID, DateTime receiptDate, string receiptStatus, string whLoginID, string userID);
    }
}
