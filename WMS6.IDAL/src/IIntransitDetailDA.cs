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
    /// Data access of intransit detail rows.
    /// </summary>
    public interface IIntransitDetailDA
    {
        /// <summary>
        /// Returns true when the intransit detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckIntransitDetailIDUnique(DataBase dataBase, DbTransaction tran, string intransitID, string lineID, string whLoginID);

        /// <summary>
        /// Returns true when the intransit detail ID already exists.
        /// </summary>
        bool CheckIntransitDetailIDUnique(string intransitID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes the intransit detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteIntransitDetail(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> dataBaseID);

        /// <summary>
        /// Deletes the intransit detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteIntransitDetail(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>
        /// Deletes intransit detail by order ID inside the given transaction.
        /// </summary>
        void DeleteIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID);

        /// <summary>
        /// Deletes intransit detail by order ID inside the given transaction.
        /// </summary>
        void DeleteIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> lineIDs, List<string> dataBaseID);

        /// <summary>
        /// Gets all intransit detail rows.
        /// </summary>
        DataSet GetAllIntransitDetail(string whLoginID);

        /// <summary>
        /// Gets intransit detail by ID.
        /// </summary>
        IntransitDetailInfo GetIntransitDetailByID(string intransitID, string lineID, string whLoginID);

        /// <summary>
        /// Gets intransit detail by ID inside the given transaction.
        /// </summary>
        IntransitDetailInfo GetIntransitDetailByID(DataBase dataBase, DbTransaction tran, string intransitIDs, string lineIDs, string whLoginID);

        /// <summary>
        /// Gets intransit detail by order ID inside the given transaction.
        /// </summary>
        IntransitDetailInfo GetIntransitDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderIDs, string lineIDs, string whLoginID);

        /// <summary>
        /// Gets the intransit detail rows that match the query conditions.
        /// </summary>
        DataSet GetIntransitDetailByQueryList(List<string> filterList, IntransitDetailQueryEntity intransitDetailQE, string whLoginID);

        /// <summary>
        /// Gets intransit detail list by ID.
        /// </summary>
        List<IntransitDetailInfo> GetIntransitDetailListByID(string intransitID, string whLoginID);

        /// <summary>
        /// Gets intransit detail list by ID inside the given transaction.
        /// </summary>
        List<IntransitDetailInfo> GetIntransitDetailListByID(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID);

        /// <summary>
        /// Inserts a intransit detail row inside the given transaction.
        /// </summary>
        int InsertIntransitDetail(DataBase dataBase, DbTransaction tran, IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts a intransit detail row.
        /// </summary>
        int InsertIntransitDetail(IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a intransit detail row.
        /// </summary>
        int UpdateIntransitDetail(IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates a intransit detail row inside the given transaction.
        /// </summary>
        int UpdateIntransitDetail(DataBase dataBase, DbTransaction tran, IntransitDetailInfo intransitDetailInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates intransit detail qty inside the given transaction.
        /// </summary>
        void UpdateIntransitDetailQty(DataBase dataBase, DbTransaction tran, string orderID, string receiptLineID, string updateType, decimal receivedQty, string intransitDetailStatus, string updatedBy, string whLoginID);
    }
}
