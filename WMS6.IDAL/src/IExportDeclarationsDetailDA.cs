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
    /// Data access of export declarations detail.
    /// </summary>
    public interface IExportDeclarationsDetailDA
    {
        /// <summary>
        /// Deletes the export declarations detail.
        /// </summary>
        int DeleteExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Gets export declarations detail.
        /// </summary>
        List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, string declarationsID, string skuID, string whLoginID);

        /// <summary>
        /// Gets the export declarations detail by its ID.
        /// </summary>
        List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID);

        /// <summary>
        /// Gets export declarations detail group by.
        /// </summary>
        List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailGroupBy(string id, string whLoginID);

        /// <summary>
        /// Gets export declarations detail info by rotation rule.
        /// </summary>
        List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailInfoByRotationRule(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string rotationRule, string whLoginID);

        /// <summary>
        /// Gets export declarations detail order ID line ID.
        /// </summary>
        List<ExportDeclarationsDetailInfo> GetExportDeclarationsDetailOrderIDLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string whLoginID);

        /// <summary>
        /// Inserts the export declarations detail.
        /// </summary>
        void InsertExportDeclarationsDetail(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string whLoginID);

        /// <summary>
        /// Updates the export declarations detail by declarations ID.
        /// </summary>
        void UpdateExportDeclarationsDetailByDeclarationsID(DataBase dataBase, DbTransaction tran, ExportDeclarationsDetailInfo exportDeclarationsDetailInfo, string userID, string whLoginID);

        /// <summary>
        /// Updates the export declarations detail qty by declarations ID.
        /// </summary>
        void UpdateExportDeclarationsDetailQtyByDeclarationsID(DataBase dataBase, DbTransaction tran, string declarationsID, string lineID, decimal qty, decimal extendedPrice, string userID, string whLoginID);

        /// <summary>
        /// Updates the export declarations detail status by ID.
        /// </summary>
        void UpdateExportDeclarationsDetailStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID);
    }
}
