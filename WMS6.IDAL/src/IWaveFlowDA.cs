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
    /// Data access for wave flow.
    /// </summary>
    public interface IWaveFlowDA
    {
        /// <summary>
        /// Checks whether the wave flow ID already exists.
        /// </summary>
        bool CheckWaveFlowIDUnique(string waveFlowID, string whLoginID);

        /// <summary>
        /// Deletes wave flow (in the given transaction).
        /// </summary>
        int DeleteWaveFlow(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all wave flow records.
        /// </summary>
        DataSet GetAllWaveFlow(string whLoginID);

        /// <summary>
        /// Gets wave flow by ID.
        /// </summary>
        WaveFlowInfo GetWaveFlowByID(string id, string whLoginID);

        /// <summary>
        /// Gets wave flow by ID (in the given transaction).
        /// </summary>
        WaveFlowInfo GetWaveFlowByID(DataBase dataBase, DbTransaction tran, string waveFlowID, string whLoginID);

        /// <summary>
        /// Gets the wave flow records matching the query conditions.
        /// </summary>
        DataSet GetWaveFlowByQueryList(List<string> queryColumn, WaveFlowQueryEntity waveFlowQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts wave flow (in the given transaction).
        /// </summary>
        int InsertWaveFlow(DataBase dataBase, DbTransaction tran, WaveFlowInfo waveFlowInfo, string whLoginID);

        /// <summary>
        /// Updates wave flow (in the given transaction).
        /// </summary>
        int UpdateWaveFlow(DataBase dataBase, DbTransaction tran, WaveFlowInfo waveFlowInfo, string whLoginID);
    }
}
