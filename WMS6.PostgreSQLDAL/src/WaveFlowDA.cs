/*
 * Reads and writes WAVE_FLOW rows, where every SQL text has a {0} slot that string.Format fills
 * with whLoginID, written directly before the table name. Reads hand their text to DAHelper query
 * methods and map a single row with DAHelper.First. Inserts, updates and deletes go through the
 * private Write helper, which formats the text first and only then builds the parameters from the
 * finished text. Writes take the caller's DataBase and DbTransaction, while some reads pass null
 * for both.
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
    /// 波次流程 (WAVE_FLOW)
    /// </summary>
    public class WaveFlowDA : IWaveFlowDA
    {
        /// <summary>
        /// SQL_KEY and the sort keys refer to the alias WF; with whLoginID "A." the text reads
        /// SELECT WF.* FROM A.WAVE_FLOW WF.
        /// </summary>
        private const string SQL_SELECT = "SELECT WF.* FROM {0}WAVE_FLOW WF";
        private const string SQL_KEY = " WHERE WF.WAVE_FLOW_ID = @ID";
        private const string SQL_INSERT = "INSERT INTO {0}WAVE_FLOW (CREATED_BY, UPDATED_BY, WAVE_FLOW_ID, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, @UPDATED_BY, @WAVE_FLOW_ID, @DESCR, @IS_ACTIVE)";
        /// <summary>
        /// CREATED_BY is not in the SET list, so an update keeps the row's creator; the row is
        /// matched on WAVE_FLOW_ID taken from the bound object.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}WAVE_FLOW SET UPDATED_BY = @UPDATED_BY, DESCR = @DESCR, IS_ACTIVE = @IS_ACTIVE WHERE WAVE_FLOW_ID = @WAVE_FLOW_ID";
        private const string SQL_DELETE = "DELETE FROM {0}WAVE_FLOW WHERE WAVE_FLOW_ID = ANY(@IDS)";

        #region IWaveFlowDA

        public bool CheckWaveFlowIDUnique(string waveFlowID, string whLoginID)
        {
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", waveFlowID));
        }

        public int DeleteWaveFlow(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // ids.ToArray runs inside the bind lambda, so a null list throws only when Write calls
            // it.
            return Write(dataBase, tran, SQL_DELETE, new[] { whLoginID }, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllWaveFlow(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY WF.WAVE_FLOW_ID");
        }

        public WaveFlowInfo GetWaveFlowByID(string id, string whLoginID)
        {
            // Same keyed select as the overload below, but with null DataBase and transaction.
            return DAHelper.First<WaveFlowInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", id)));
        }

        public WaveFlowInfo GetWaveFlowByID(DataBase dataBase, DbTransaction tran, string waveFlowID, string whLoginID)
        {
            return DAHelper.First<WaveFlowInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", waveFlowID)));
        }

        public DataSet GetWaveFlowByQueryList(List<string> queryColumn, WaveFlowQueryEntity waveFlowQueryEntity, string whLoginID)
        {
            // DAHelper.Where receives queryColumn with no parameters bound, so each piece must be
            // complete SQL that refers to the alias WF; DAHelper.Page gets WF.WAVE_FLOW_ID as the
            // sort key.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryColumn), waveFlowQueryEntity, "WF.WAVE_FLOW_ID"));
        }

        public int InsertWaveFlow(DataBase dataBase, DbTransaction tran, WaveFlowInfo waveFlowInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, waveFlowInfo));
        }

        public int UpdateWaveFlow(DataBase dataBase, DbTransaction tran, WaveFlowInfo waveFlowInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_UPDATE, new[] { whLoginID }, sql => DAHelper.Bind(sql, waveFlowInfo));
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
                // Each prefix yields its own text, and bind gets that finished text. Counts are
                // summed, so prefixes A. and B. each deleting 2 rows return 4. Every caller here
                // passes a one-element array, so the loop runs once.
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
