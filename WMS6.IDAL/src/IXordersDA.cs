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
    /// Data access of xorders rows.
    /// </summary>
    public interface IXordersDA
    {
        /// <summary>
        /// Returns true when the xorders ID already exists inside the given transaction.
        /// </summary>
        bool CheckXordersIDUnique(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Deletes the xorders rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteXorders(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID);

        /// <summary>
        /// Gets xorders by ID.
        /// </summary>
        XordersInfo GetXordersByID(string xordersID, string whLoginID);

        /// <summary>
        /// Gets the xorders rows that match the query conditions.
        /// </summary>
        DataSet GetXordersByQueryList(List<string> xordersQueryList, XordersQueryEntity xordersQuery, string whLoginID);

        /// <summary>
        /// Gets xorders bypo ID inside the given transaction.
        /// </summary>
        XordersInfo GetXordersBypoID(DataBase dataBase, DbTransaction tran, string poID, string whLoginID);

        /// <summary>
        /// Gets the xorders receipt purchase order rows that match the query conditions.
        /// </summary>
        DataSet GetXordersReceiptPurchaseOrderByQueryList(List<string> xordersQueryList, XordersQueryEntity xordersQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts a xorders row inside the given transaction.
        /// </summary>
        int InsertXorders(DataBase dataBase, DbTransaction tran, XordersInfo xordersInfo, string whLoginID);

        /// <summary>
        /// Updates a xorders row inside the given transaction.
        /// </summary>
        int UpdateXorders(DataBase dataBase, DbTransaction tran, XordersInfo xordersInfo, string whLoginID);

        /// <summary>
        /// Updates xorders status inside the given transaction.
        /// </summary>
        void UpdateXordersStatus(DataBase dataBase, DbTransaction tran, string orderStatus, string xorderID, string whLoginID, PubParasInfo pubParasInfo);
    }
}
