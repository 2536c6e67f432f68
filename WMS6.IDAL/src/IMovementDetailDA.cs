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
    /// Data access for movement detail.
    /// </summary>
    public interface IMovementDetailDA
    {
        /// <summary>
        /// Checks whether the movement detail ID already exists (in the given transaction).
        /// </summary>
        bool CheckMovementDetailIDUnique(DataBase dataBase, DbTransaction tran, string movementID, string lineID, string whLoginID);

        /// <summary>
        /// Deletes movement detail (in the given transaction).
        /// </summary>
        int DeleteMovementDetail(DataBase dataBase, DbTransaction tran, string movementID, List<string> ids, string whLoginID);

        /// <summary>
        /// Deletes movement detail (in the given transaction).
        /// </summary>
        int DeleteMovementDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all movement detail records.
        /// </summary>
        DataSet GetAllMovementDetail(string whLoginID);

        /// <summary>
        /// Gets movement billing order detail list info.
        /// </summary>
        List<BillingOrderDetailInfo> GetMovementBillingOrderDetailListInfo(string docID, string billingObject, string whLoginID);

        /// <summary>
        /// Gets movement detail by ID.
        /// </summary>
        MovementDetailInfo GetMovementDetailByID(string movementID, string listID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets movement detail by ID as a list.
        /// </summary>
        List<MovementDetailInfo> GetMovementDetailByID(string movementID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts movement detail (in the given transaction).
        /// </summary>
        int InsertMovementDetail(DataBase dataBase, DbTransaction tran, MovementDetailInfo movementDetailInfo, string whLoginID);

        /// <summary>
        /// Updates movement detail.
        /// </summary>
        int UpdateMovementDetail(MovementDetailInfo obj, string whLoginID);

        /// <summary>
        /// Updates movement detail status (in the given transaction).
        /// </summary>
        int UpdateMovementDetailStatus(DataBase dataBase, DbTransaction tran, string movementID, string status, string whLoginID);
    }
}
