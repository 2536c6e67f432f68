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
    /// Data access of intransit rows.
    /// </summary>
    public interface IIntransitDA
    {
        /// <summary>
        /// Returns true when the intransit ID already exists inside the given transaction.
        /// </summary>
        bool CheckIntransitIDUnique(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID);

        /// <summary>
        /// Deletes the intransit rows with the given IDs inside the given transaction.
        /// </summary>
        void DeleteIntransit(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> dataBaseID);

        /// <summary>
        /// Deletes intransit by order ID inside the given transaction.
        /// </summary>
        void DeleteIntransitByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID);

        /// <summary>
        /// Gets all intransit rows.
        /// </summary>
        DataSet GetAllIntransit(List<string> dataBaseID);

        /// <summary>
        /// Gets intransit by ID.
        /// </summary>
        IntransitInfo GetIntransitByID(string intransitID, string whLoginID, List<string> dataBaseID);

        /// <summary>
        /// Gets intransit by ID inside the given transaction.
        /// </summary>
        IntransitInfo GetIntransitByID(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID);

        /// <summary>
        /// Gets intransit by ID.
        /// </summary>
        IntransitInfo GetIntransitByID(string intransitID, string whLoginID);

        /// <summary>
        /// Gets intransit by order ID inside the given transaction.
        /// </summary>
        IntransitInfo GetIntransitByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Gets the intransit rows that match the query conditions.
        /// </summary>
        DataSet GetIntransitByQueryList(List<string> conditionList, IntransitQueryEntity query, List<string> dataBaseID);

        /// <summary>
        /// Inserts a intransit row inside the given transaction.
        /// </summary>
        void InsertIntransit(DataBase dataBase, DbTransaction tran, IntransitInfo intransitInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a intransit row.
        /// </summary>
        int UpdateIntransit(IntransitInfo intransitInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a intransit row inside the given transaction.
        /// </summary>
        int UpdateIntransit(DataBase dataBase, DbTransaction tran, IntransitInfo intransitInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates intransit status inside the given transaction.
        /// </summary>
        void UpdateIntransitStatus(DataBase dataBase, DbTransaction tran, string intransitID, string intransitInfoStatus, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates receipt ID by intransit ID inside the given transaction.
        /// </summary>
        void UpdateReceiptIDByIntransitID(DataBase dataBase, DbTransaction tran, string intransitID, string receiptIDValue, string updatedBy, string whLoginID);
    }
}
