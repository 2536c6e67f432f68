/*
 * Reads and writes WAVE_FLOW_DETAIL lines, each identified by a WAVE_FLOW_ID and an integer
 * LINE_ID. Templates carry a {0} slot filled with whLoginID. Writes go through the private Write
 * helper, and the two-part key is bound by the Key helper, which turns the string line ID into an
 * int. Reads return one mapped row through DAHelper.First or a LINE_ID-ordered list through
 * DAHelper.ToList. Deletes work either by whole flow with an array parameter or line by line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 波次流程明细 (WAVE_FLOW_DETAIL)
    /// </summary>
    public class WaveFlowDetailDA : IWaveFlowDetailDA
    {
        private const string SQL_SELECT = "SELECT WFD.* FROM {0}WAVE_FLOW_DETAIL WFD";
        private const string SQL_KEY = " WHERE WFD.WAVE_FLOW_ID = @ID AND WFD.LINE_ID = @LINE_ID";
        private const string SQL_LIST = " WHERE WFD.WAVE_FLOW_ID = @ID ORDER BY WFD.LINE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}WAVE_FLOW_DETAIL (CREATED_BY, LINE_ID, UPDATED_BY, WAVE_FLOW_ID) VALUES (@CREATED_BY, @LINE_ID, @UPDATED_BY, @WAVE_FLOW_ID)";
        /// <summary>
        /// Only UPDATED_BY is set, so an update changes no other column; the row is matched on both
        /// key columns.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}WAVE_FLOW_DETAIL SET UPDATED_BY = @UPDATED_BY WHERE WAVE_FLOW_ID = @WAVE_FLOW_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Removes every line of each listed flow in one statement via = ANY over a string array;
        /// an empty list matches nothing.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}WAVE_FLOW_DETAIL WHERE WAVE_FLOW_ID = ANY(@IDS)";
        private const string SQL_DELETE_LINE = "DELETE FROM {0}WAVE_FLOW_DETAIL WHERE WAVE_FLOW_ID = @ID AND LINE_ID = @LINE_ID";

        #region IWaveFlowDetailDA

        public int DeleteWaveFlowDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            return Write(dataBase, tran, SQL_DELETE, new[] { whLoginID }, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public int DeleteWaveFlowDetailByID(DataBase dataBase, DbTransaction tran, List<string> waveFlowID, List<string> lineID, string whLoginID)
        {
            int count = 0;
            // waveFlowID and lineID are paired by index. waveFlowID must have at least
            // lineID.Count entries or indexing throws, and extra entries are ignored. For example,
            // flows [W1, W1] with lines [1, 3] run two single-line deletes and sum their counts.
            for (int i = 0; i < lineID.Count; i++)
            {
                // The lambda reads i when Write calls it, which happens before the loop advances,
                // so each call binds its own pair.
                count += Write(dataBase, tran, SQL_DELETE_LINE, new[] { whLoginID }, sql => Key(waveFlowID[i], lineID[i]));
            }
            return count;
        }

        public DataSet GetAllWaveFlowDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY WFD.WAVE_FLOW_ID, WFD.LINE_ID");
        }

        public WaveFlowDetailInfo GetWaveFlowDetailByIDLineID(string waveFlowID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Same keyed lookup as the overload below, with null DataBase and transaction; a
            // non-numeric lineID throws from Key before any query runs.
            return DAHelper.First<WaveFlowDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(waveFlowID, lineID)));
        }

        public WaveFlowDetailInfo GetWaveFlowDetailByIDLineID(DataBase dataBase, DbTransaction tran, string waveFlowID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<WaveFlowDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(waveFlowID, lineID)));
        }

        public List<WaveFlowDetailInfo> GetWaveFlowDetailListByID(string waveFlowID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // SQL_LIST filters on the flow alone and orders by LINE_ID, so lines come back in line
            // order.
            return DAHelper.ToList<WaveFlowDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", waveFlowID)));
        }

        public int InsertWaveFlowDetail(DataBase dataBase, DbTransaction tran, WaveFlowDetailInfo waveFlowDetailInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, waveFlowDetailInfo));
        }

        public int InsertWaveFlowDetail(WaveFlowDetailInfo detailInfo, string whLoginID)
        {
            // Same insert without a caller's DataBase or transaction; null is passed for both.
            return Write(null, null, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, detailInfo));
        }

        public int UpdateWaveFlowDetail(DataBase dataBase, DbTransaction tran, WaveFlowDetailInfo waveFlowDetailInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_UPDATE, new[] { whLoginID }, sql => DAHelper.Bind(sql, waveFlowDetailInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        private static DbParameter[] Key(string id, string lineID)
        {
            // LINE_ID is bound as an int from int.Parse, so "7" becomes 7, while null throws
            // ArgumentNullException and "7a" throws FormatException; ID stays a string.
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
