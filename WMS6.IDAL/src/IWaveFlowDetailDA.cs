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
    /// Data access for wave flow detail.
    /// </summary>
    public interface IWaveFlowDetailDA
    {
        /// <summary>
        /// Deletes wave flow detail (in the given transaction).
        /// </summary>
        int DeleteWaveFlowDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Deletes wave flow detail by ID (in the given transaction).
        /// </summary>
        int DeleteWaveFlowDetailByID(DataBase dataBase, DbTransaction tran, List<string> waveFlowID, List<string> lineID, string whLoginID);

        /// <summary>
        /// Gets all wave flow detail records.
        /// </summary>
        DataSet GetAllWaveFlowDetail(string whLoginID);

        /// <summary>
        /// Gets wave flow detail by ID line ID.
        /// </summary>
        WaveFlowDetailInfo GetWaveFlowDetailByIDLineID(string waveFlowID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets wave flow detail by ID line ID (in the given transaction).
        /// </summary>
        WaveFlowDetailInfo GetWaveFlowDetailByIDLineID(DataBase dataBase, DbTransaction tran, string waveFlowID, string lineID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets wave flow detail list by ID.
        /// </summary>
        List<WaveFlowDetailInfo> GetWaveFlowDetailListByID(string waveFlowID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts wave flow detail (in the given transaction).
        /// </summary>
        int InsertWaveFlowDetail(DataBase dataBase, DbTransaction tran, WaveFlowDetailInfo waveFlowDetailInfo, string whLoginID);

        /// <summary>
        /// Inserts wave flow detail.
        /// </summary>
        int InsertWaveFlowDetail(WaveFlowDetailInfo detailInfo, string whLoginID);

        /// <summary>
        /// Updates wave flow detail (in the given transaction).
        /// </summary>
        int UpdateWaveFlowDetail(DataBase dataBase, DbTransaction tran, WaveFlowDetailInfo waveFlowDetailInfo, string whLoginID);
    }
}
