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
    /// Data access of import declarations detail.
    /// </summary>
    public interface IImportDeclarationsDetailDA
    {
        /// <summary>
        /// Deletes the import declarations detail.
        /// </summary>
        int DeleteImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID);

        /// <summary>
        /// Gets import declarations detail.
        /// </summary>
        List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, string declarationsID, string skuID, string whLoginID);

        /// <summary>
        /// Gets the import declarations detail by its ID.
        /// </summary>
        List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID);

        /// <summary>
        /// Gets import declarations detail group by.
        /// </summary>
        List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailGroupBy(string id, string whLoginID);

        /// <summary>
        /// Gets import declarations detail info by rotation rule.
        /// </summary>
        List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailInfoByRotationRule(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string rotationRule, string whLoginID);

        /// <summary>
        /// Gets import declarations detail receipt ID line ID.
        /// </summary>
        List<ImportDeclarationsDetailInfo> GetImportDeclarationsDetailReceiptIDLineID(DataBase dataBase, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID);

        /// <summary>
        /// Inserts the import declarations detail.
        /// </summary>
        void InsertImportDeclarationsDetail(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string whLoginID);

        /// <summary>
        /// Updates the import declarations detail by declarations ID.
        /// </summary>
        void UpdateImportDeclarationsDetailByDeclarationsID(DataBase dataBase, DbTransaction tran, ImportDeclarationsDetailInfo importDeclarationsDetailInfo, string userID, string whLoginID);

        /// <summary>
        /// Updates the import declarations detail qty by declarations ID.
        /// </summary>
        void UpdateImportDeclarationsDetailQtyByDeclarationsID(DataBase dataBase, DbTransaction tran, string declarationsID, string lineID, decimal qty, decimal extendedPrice, string userID, string whLoginID);

        /// <summary>
        /// Updates the import declarations detail status by ID.
        /// </summary>
        void UpdateImportDeclarationsDetailStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID);
    }
}
