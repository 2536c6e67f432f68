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
    /// Data access of wave detail rows.
    /// </summary>
    public interface IWaveDetailDA
    {
        /// <summary>
        /// Returns true when the wave detail ID already exists inside the given transaction.
        /// </summary>
        bool CheckWaveDetailIDUnique(DataBase dataBase, DbTransaction tran, string waveID, string orderID, string whLoginID);

        /// <summary>
        /// Deletes the wave detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteWaveDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Deletes the wave detail rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteWaveDetail(DataBase dataBase, DbTransaction tran, string waveID, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all wave detail rows.
        /// </summary>
        DataSet GetAllWaveDetail(string whLoginID);

        /// <summary>
        /// Gets orders info by wave ID.
        /// </summary>
        List<OrdersInfo> GetOrdersInfoByWaveID(string orderID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets wave detail by order ID.
        /// </summary>
        WaveDetailInfo GetWaveDetailByOrderID(string orderID, string whLoginID);

        /// <summary>
        /// Gets wave detail by order ID inside the given transaction.
        /// </summary>
        WaveDetailInfo GetWaveDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID);

        /// <summary>
        /// Gets wave detail list by ID.
        /// </summary>
        List<WaveDetailInfo> GetWaveDetailListByID(string waveID, string whLoginID);

        /// <summary>
        /// Gets wave detail list by ID inside the given transaction.
        /// </summary>
        List<WaveDetailInfo> GetWaveDetailListByID(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID);

        /// <summary>
        /// Inserts a wave detail row inside the given transaction.
        /// </summary>
        int InsertWaveDetail(DataBase dataBase, DbTransaction tran, WaveDetailInfo waveDetailInfo, string whLoginID);

        /// <summary>
        /// Updates a wave detail row.
        /// </summary>
        int UpdateWaveDetail(WaveDetailInfo waveDetailInfo, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID.
        /// </summary>
        void UpdateWaveDetailStatusByOrderID(string orderID, string lineID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID.
        /// </summary>
        void UpdateWaveDetailStatusByOrderID(string orderID, string orderStatus, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID inside the given transaction.
        /// </summary>
        void UpdateWaveDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string ordersStatus, string userID, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID inside the given transaction.
        /// </summary>
        void UpdateWaveDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string status, string updatedBy, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID and batch flag is y.
        /// </summary>
        void UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(string orderID, string orderLineID, string strOrderDetailStatus, string userID, string whLoginID);

        /// <summary>
        /// Updates wave detail status by order ID and batch flag is y inside the given transaction.
        /// </summary>
        void UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, string userID, string whLoginID);

        /// <summary>
        /// Updates wave detail status by wave ID inside the given transaction.
        /// </summary>
        void UpdateWaveDetailStatusByWaveID(DataBase dataBase, DbTransaction tran, string waveID, string status, string userID, string whLoginID);
    }
}
