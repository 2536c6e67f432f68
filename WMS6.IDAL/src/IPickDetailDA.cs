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
    /// Data access of pick detail rows.
    /// </summary>
    public interface IPickDetailDA
    {
        /// <summary>
        /// Deletes pick detail by ID inside the given transaction.
        /// </summary>
        void DeletePickDetailByID(DataBase dataBase, DbTransaction tran, string pickDetailID, string whLoginID);

        /// <summary>
        /// Gets pick detail by ID.
        /// </summary>
        PickDetailInfo GetPickDetailByID(string pickDetailID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by ID inside the given transaction.
        /// </summary>
        PickDetailInfo GetPickDetailByID(DataBase dataBase, DbTransaction tran, string pickDetailID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by lpn ID.
        /// </summary>
        List<PickDetailInfo> GetPickDetailByLpnID(string lpnID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by order ID.
        /// </summary>
        List<PickDetailInfo> GetPickDetailByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by order ID inside the given transaction.
        /// </summary>
        List<PickDetailInfo> GetPickDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by order ID.
        /// </summary>
        List<PickDetailInfo> GetPickDetailByOrderID(string orderID, string condition, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by order ID inside the given transaction.
        /// </summary>
        List<PickDetailInfo> GetPickDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the pick detail rows that match the query conditions.
        /// </summary>
        DataSet GetPickDetailByQueryList(List<string> sqlQuery, PickDetailQueryEntity pickDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail by where.
        /// </summary>
        PickDetailInfo GetPickDetailByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick detail ID by lpn.
        /// </summary>
        List<string> GetPickDetailIDByLpn(string lpnID, string whLoginID);

        /// <summary>
        /// Gets pick detail ID by order ID.
        /// </summary>
        List<string> GetPickDetailIDByOrderID(string orderID, string status, string whLoginID);

        /// <summary>
        /// Gets pick detail ID by order line ID.
        /// </summary>
        List<string> GetPickDetailIDByOrderLineID(string orderID, string orderLineID, string status, string whLoginID);

        /// <summary>
        /// Gets pick detail ID by order line ID inside the given transaction.
        /// </summary>
        List<string> GetPickDetailIDByOrderLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineIDs, string status, string whLoginID);

        /// <summary>
        /// Gets pick details by ID inside the given transaction.
        /// </summary>
        List<PickDetailInfo> GetPickDetailsByID(DataBase dataBase, DbTransaction tran, List<string> lstPickDetails, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick details by ID.
        /// </summary>
        List<PickDetailInfo> GetPickDetailsByID(List<string> pickDetailIDS, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick details by where.
        /// </summary>
        List<PickDetailInfo> GetPickDetailsByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets pick details by where inside the given transaction.
        /// </summary>
        List<PickDetailInfo> GetPickDetailsByWhere(DataBase dataBase, DbTransaction tran, string strWhere, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets un print shipping pick detail ID by order ID.
        /// </summary>
        DataSet GetUnPrintShippingPickDetailIDByOrderID(string orderID, string whLoginID);

        /// <summary>
        /// Inserts a pick detail row inside the given transaction.
        /// </summary>
        int InsertPickDetail(DataBase dataBase, DbTransaction tran, PickDetailInfo pickDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a pick detail row.
        /// </summary>
        int UpdatePickDetail(PickDetailInfo pickDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a pick detail row inside the given transaction.
        /// </summary>
        int UpdatePickDetail(DataBase dataBase, DbTransaction tran, PickDetailInfo pickDetailInfo, string whLoginID);

        /// <summary>
        /// Updates pick detail qty inside the given transaction.
        /// </summary>
        void UpdatePickDetailQty(DataBase dataBase, DbTransaction tran, string pickDetailID, decimal difQty, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates pick detail status inside the given transaction.
        /// </summary>
        void UpdatePickDetailStatus(DataBase dataBase, DbTransaction tran, string pickDetailID, string status, string updateBy, string whLoginID);

        /// <summary>
        /// Updates pick detail status and pick to loc inside the given transaction.
        /// </summary>
        void UpdatePickDetailStatusAndPickToLoc(DataBase dataBase, DbTransaction tran, string pickDetailID, string status, string toLoc, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates pick detail update date by pick detail ID inside the given transaction.
        /// </summary>
        void UpdatePickDetailUpdateDateByPickDetailID(DataBase dataBase, DbTransaction tran, string pickDetailID, string actualShipDate, string userID, string whLoginID);
    }
}
