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
    /// Data access of lpn rows.
    /// </summary>
    public interface ILpnDA
    {
        /// <summary>
        /// Returns true when the lpn ID already exists inside the given transaction.
        /// </summary>
        bool CheckLpnIDUnique(DataBase dataBase, DbTransaction tran, string toLpnID, string whLoginID);

        /// <summary>
        /// Returns true when the lpn ID already exists.
        /// </summary>
        bool CheckLpnIDUnique(string lpnID, string whLoginID);

        /// <summary>
        /// Deletes the lpn rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteLpn(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Deletes lpn by doc ID inside the given transaction.
        /// </summary>
        void DeleteLpnByDocID(DataBase dataBase, DbTransaction tran, List<string> ids, string type, string whLoginID);

        /// <summary>
        /// Executes lpn hold inside the given transaction.
        /// </summary>
        void ExecuteLpnHold(DataBase dataBase, DbTransaction tran, string holdStatus, string lpnID, string updatedBy, string whLoginID);

        /// <summary>
        /// Gets all lpn rows.
        /// </summary>
        DataSet GetAllLpn(string whLoginID);

        /// <summary>
        /// Gets lpn by ID inside the given transaction.
        /// </summary>
        LpnInfo GetLpnByID(DataBase dataBase, DbTransaction tran, string lpnID, string whLoginID);

        /// <summary>
        /// Gets lpn by ID.
        /// </summary>
        LpnInfo GetLpnByID(string id, string whLoginID);

        /// <summary>
        /// Gets the lpn rows that match the query conditions.
        /// </summary>
        DataSet GetLpnByQueryList(List<string> searchList, LpnQueryEntity lpnQuery, string whLoginID);

        /// <summary>
        /// Gets max lpn by doc ID.
        /// </summary>
        string GetMaxLpnByDocID(string docID, string docType, string whLoginID);

        /// <summary>
        /// Gets max lpn by lpn ID.
        /// </summary>
        string GetMaxLpnByLpnID(string lpnID, string length, string whLoginID);

        /// <summary>
        /// Gets next lpn by doc ID.
        /// </summary>
        string GetNextLpnByDocID(string docID, string docType, string whLoginID);

        /// <summary>
        /// Inserts a lpn row inside the given transaction.
        /// </summary>
        int InsertLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string whLoginID);

        /// <summary>
        /// Updates a lpn row inside the given transaction.
        /// </summary>
        int UpdateLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string updateType, string whLoginID);

        /// <summary>
        /// Updates a lpn row inside the given transaction.
        /// </summary>
        int UpdateLpn(DataBase dataBase, DbTransaction tran, LpnInfo lpnInfo, string whLoginID);
    }
}
