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
    /// Data access for inv lot loc lpn.
    /// </summary>
    public interface IInvLotLocLpnDA
    {
        /// <summary>
        /// Checks whether the inv lot loc lpn ID already exists.
        /// </summary>
        bool CheckInvLotLocLpnIDUnique(string lot, string loc, string lpnID, string whLoginID);

        /// <summary>
        /// Executes inv lot loc lpn hold (in the given transaction).
        /// </summary>
        int ExecuteInvLotLocLpnHold(DataBase dataBase, DbTransaction tran, string holdStatus, string holdType, InvHoldInfo invHoldInfo, string whLoginID);

        /// <summary>
        /// Gets inv lot loc lpn by ID.
        /// </summary>
        InvLotLocLpnInfo GetInvLotLocLpnByID(string lot, string loc, string lpnID, string whLoginID);

        /// <summary>
        /// Gets inv lot loc lpn by ID (in the given transaction).
        /// </summary>
        InvLotLocLpnInfo GetInvLotLocLpnByID(DataBase dataBase, DbTransaction tran, string lot, string loc, string lpnID, string whLoginID);

        /// <summary>
        /// Gets inv lot loc lpn by loc type as a list.
        /// </summary>
        List<InvLotLocLpnInfo> GetInvLotLocLpnByLocType(string ownerID, string skuID, string loc, string locType, string whLoginID);

        /// <summary>
        /// Gets inv lot loc lpn by lot attribute as a list.
        /// </summary>
        List<InvLotLocLpnInfo> GetInvLotLocLpnByLotAttribute(ReceiptLotInfo receiptLot, string ownerID, string skuID, string whLoginID);

        /// <summary>
        /// Gets inv lot loc lpn by lpn as a list.
        /// </summary>
        List<InvLotLocLpnInfo> GetInvLotLocLpnByLpn(string lpnID, string whLoginID);

        /// <summary>
        /// Gets the inv lot loc lpn records matching the query conditions.
        /// </summary>
        DataSet GetInvLotLocLpnByQueryList(List<string> having, InvLotLocLpnQueryEntity lotLocLpnEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts inv lot loc lpn (in the given transaction).
        /// </summary>
        int InsertInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpnInfo, string whLoginID);

        /// <summary>
        /// Inserts inv lot loc lpn.
        /// </summary>
        int InsertInvLotLocLpn(InvLotLocLpnInfo invLotLocLpnInfo, string whLoginID);

        /// <summary>
        /// Updates inv lot loc lpn (in the given transaction).
        /// </summary>
        int UpdateInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpnInfo, string updateType, string whLoginID);

        /// <summary>
        /// Updates inv lot loc lpn (in the given transaction).
        /// </summary>
        int UpdateInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpn, string whLoginID);

        /// <summary>
        /// Updates inv lot loc lpn qty (in the given transaction).
        /// </summary>
        int UpdateInvLotLocLpnQty(DataBase dataBase, DbTransaction tran, int qty, string loc, string lot, string lpnID, string userID, string whLoginID);
    }
}
