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
    /// Data access for inv lot.
    /// </summary>
    public interface IInvLotDA
    {
        /// <summary>
        /// Executes inv lot hold (in the given transaction).
        /// </summary>
        int ExecuteInvLotHold(DataBase dataBase, DbTransaction tran, string holdStatus, string holdType, string lot, string loc, string lpnID, string ownerID, string skuID, string updatedBy, string whLoginID);

        /// <summary>
        /// Gets inv lot by ID (in the given transaction).
        /// </summary>
        InvLotInfo GetInvLotByID(DataBase dataBase, DbTransaction tran, string lot, string whLoginID);

        /// <summary>
        /// Gets inv lot by ID.
        /// </summary>
        InvLotInfo GetInvLotByID(string lot, string whLoginID);

        /// <summary>
        /// Inserts inv lot (in the given transaction).
        /// </summary>
        int InsertInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLotInfo, string whLoginID);

        /// <summary>
        /// Updates inv lot (in the given transaction).
        /// </summary>
        int UpdateInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLotInfo, string updateType, string whLoginID);

        /// <summary>
        /// Updates inv lot (in the given transaction).
        /// </summary>
        int UpdateInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLot, string whLoginID);

        /// <summary>
        /// Updates inv lot unit price bylot (in the given transaction).
        /// </summary>
        int UpdateInvLotUnitPriceBylot(DataBase dataBase, DbTransaction tran, string lot, float price, string userID, string whLoginID);
    }
}
