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
    /// Data access of wave rows.
    /// </summary>
    public interface IWaveDA
    {
        /// <summary>
        /// Returns true when the wave ID already exists inside the given transaction.
        /// </summary>
        bool CheckWaveIDUnique(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID);

        /// <summary>
        /// Returns true when the wave ID already exists.
        /// </summary>
        bool CheckWaveIDUnique(string orderID, string whLoginID);

        /// <summary>
        /// Deletes the wave rows with the given IDs inside the given transaction.
        /// </summary>
        int DeleteWave(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all wave rows.
        /// </summary>
        DataSet GetAllWave(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets order i ds by wave ID.
        /// </summary>
        string GetOrderIDsByWaveID(string waveID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets orders by order selection.
        /// </summary>
        DataSet GetOrdersByOrderSelection(string whereSql, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets wave by ID.
        /// </summary>
        WaveInfo GetWaveByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets wave by ID inside the given transaction.
        /// </summary>
        WaveInfo GetWaveByID(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the wave rows that match the query conditions.
        /// </summary>
        DataSet GetWaveByQueryList(List<string> conditionList, WaveQueryEntity waveQuery, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the wave rows that match the query conditions.
        /// </summary>
        DataSet GetWaveByQueryList(List<string> lstWhere, WaveQueryEntity queryBase, string whLoginID);

        /// <summary>
        /// Inserts a wave row inside the given transaction.
        /// </summary>
        int InsertWave(DataBase dataBase, DbTransaction tran, WaveInfo waveInfo, string whLoginID);

        /// <summary>
        /// Updates a wave row inside the given transaction.
        /// </summary>
        int UpdateWave(DataBase dataBase, DbTransaction tran, WaveInfo waveInfo, string whLoginID);

        /// <summary>
        /// Updates wave status.
        /// </summary>
        void UpdateWaveStatus(string waveID, string strWaveStatus, string userID, string whLoginID);

        /// <summary>
        /// Updates wave status inside the given transaction.
        /// </summary>
        void UpdateWaveStatus(DataBase dataBase, DbTransaction tran, string waveID, string strWaveStatus, string userID, string whLoginID);
    }
}
