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
    /// Data access for inv trans.
    /// </summary>
    public interface IInvTransDA
    {
        /// <summary>
        /// Gets all inv trans records.
        /// </summary>
        DataSet GetAllInvTrans(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv trans by execute date as a list.
        /// </summary>
        List<InvTransInfo> GetInvTransByExecuteDate(string executeDate, string whLoginID);

        /// <summary>
        /// Gets inv trans by ID (in the given transaction).
        /// </summary>
        InvTransInfo GetInvTransByID(DataBase dataBase, DbTransaction tran, string transID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv trans by ID.
        /// </summary>
        InvTransInfo GetInvTransByID(string transID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the inv trans records matching the query conditions.
        /// </summary>
        DataSet GetInvTransByQueryList(List<string> templist, InvTransQueryEntity transQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv trans by receipt ID (in the given transaction).
        /// </summary>
        InvTransInfo GetInvTransByReceiptID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv trans by where.
        /// </summary>
        InvTransInfo GetInvTransByWhere(string where, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets inv trans list by receipt ID (in the given transaction).
        /// </summary>
        List<InvTransInfo> GetInvTransListByReceiptID(DataBase dataBase, DbTransaction tran, string receiptID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts inv trans (in the given transaction).
        /// </summary>
        int InsertInvTrans(DataBase dataBase, DbTransaction tran, InvTransInfo invTransInfo, string whLoginID);

        /// <summary>
        /// Inserts inv trans.
        /// </summary>
        int InsertInvTrans(InvTransInfo invTransInfo, string whLoginID);

        /// <summary>
        /// Updates inv trans picked qty (in the given transaction).
        /// </summary>
        int UpdateInvTransPickedQty(DataBase dataBase, DbTransaction tran, string pickDetailID, decimal difQty, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates inv trans unit price by lot (in the given transaction).
        /// </summary>
        int UpdateInvTransUnitPriceByLot(DataBase dataBase, DbTransaction tran, string lot, float price, string whLoginID, string userID);

        /// <summary>
        /// Updates trans created date by doc ID (in the given transaction).
        /// </summary>
        int UpdateTransCreatedDateByDocID(DataBase dataBase, DbTransaction tran, string pickDetailID, string transType, string transSourceType, string userID, string actualShipDate, string whLoginID);

        /// <summary>
        /// Updates trans status (in the given transaction).
        /// </summary>
        int UpdateTransStatus(DataBase dataBase, DbTransaction tran, string transID, string updatedBy, string transStatus, string whLoginID);

        /// <summary>
        /// Updates trans status by doc ID (in the given transaction).
        /// </summary>
        int UpdateTransStatusByDocID(DataBase dataBase, DbTransaction tran, string pickDetailID, string transType, string transSourceType, string userID, string transStatus, string whLoginID);
    }
}
