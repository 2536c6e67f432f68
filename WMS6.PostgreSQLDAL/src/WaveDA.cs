/*
 * Stores waves and feeds the wave screens. It runs plain CRUD on WAVE keyed by WAVE_ID under the
 * whLoginID prefix, plus a status-only update. Two helpers reach into WAVE_DETAIL and
 * ORDERS/ORDER_DETAIL, to list a wave's orders as a quoted list or to find the orders matching a
 * selection. Query lists go through DAHelper.Where and DAHelper.Page unless the caller's
 * conditions bring their own sort. Deleting removes only WAVE rows; the wave lines in WAVE_DETAIL
 * are deleted through WaveDetailDA.
 */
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
    /// 波次 (WAVE)
    /// </summary>
    public class WaveDA : IWaveDA
    {
        private const string SQL_SELECT = "SELECT W.* FROM {0}WAVE W";
        private const string SQL_INSERT = "INSERT INTO {0}WAVE (CREATED_DATE, UPDATED_DATE, WH_ID, WAVE_ID, WAVE_TYPE, DESCR, PALLET_PICK_DISPATCH_METHOD, CASE_PICK_DISPATCH_METHOD, PIECE_PICK_DISPATCH_METHOD, LABELS_PER_CASE, LABELS_PER_PALLET, STATUS, BATCH_FLAG, AUTO_BATCH, ALLOW_CONSOLIDATION, EXTERNAL_WAVE_ID, CREATED_BY, UPDATED_BY) VALUES (LOCALTIMESTAMP, LOCALTIMESTAMP, @WH_ID, @WAVE_ID, @WAVE_TYPE, @DESCR, @PALLET_PICK_DISPATCH_METHOD, @CASE_PICK_DISPATCH_METHOD, @PIECE_PICK_DISPATCH_METHOD, @LABELS_PER_CASE, @LABELS_PER_PALLET, @STATUS, @BATCH_FLAG, @AUTO_BATCH, @ALLOW_CONSOLIDATION, @EXTERNAL_WAVE_ID, @CREATED_BY, @UPDATED_BY)";
        private const string SQL_UPDATE = "UPDATE {0}WAVE SET UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID, WAVE_TYPE = @WAVE_TYPE, DESCR = @DESCR, PALLET_PICK_DISPATCH_METHOD = @PALLET_PICK_DISPATCH_METHOD, CASE_PICK_DISPATCH_METHOD = @CASE_PICK_DISPATCH_METHOD, PIECE_PICK_DISPATCH_METHOD = @PIECE_PICK_DISPATCH_METHOD, LABELS_PER_CASE = @LABELS_PER_CASE, LABELS_PER_PALLET = @LABELS_PER_PALLET, STATUS = @STATUS, BATCH_FLAG = @BATCH_FLAG, AUTO_BATCH = @AUTO_BATCH, ALLOW_CONSOLIDATION = @ALLOW_CONSOLIDATION, EXTERNAL_WAVE_ID = @EXTERNAL_WAVE_ID, UPDATED_BY = @UPDATED_BY WHERE WAVE_ID = @WAVE_ID";

        public bool CheckWaveIDUnique(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID)
        {
            // True when a wave with this ID exists.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}WAVE WHERE WAVE_ID = @WAVE_ID", whLoginID), DAHelper.Param("WAVE_ID", waveID));
        }

        public bool CheckWaveIDUnique(string orderID, string whLoginID)
        {
            // The argument named orderID is passed on as the wave ID.
            return CheckWaveIDUnique(null, null, orderID, whLoginID);
        }

        public int DeleteWave(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps while the statement text is built, before ps.ToArray() runs; only
            // WAVE rows are deleted.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}WAVE WHERE WAVE_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllWave(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY W.WAVE_ID");
        }

        /// <summary>
        /// The wave's orders as a quoted list ('A','B') for an IN clause.
        /// </summary>
        public string GetOrderIDsByWaveID(string waveID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Each ID is quoted and its own single quotes are doubled, so orders A and O'B give
            // 'A','O''B'. DISTINCT drops an ID listed on several wave lines.
            string sql = string.Format("SELECT STRING_AGG(DISTINCT '''' || REPLACE(ORDER_ID, '''', '''''') || '''', ',') FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID", whLoginID);
            // A null result becomes the empty string.
            return (string)DAHelper.Scalar(null, null, sql, DAHelper.Param("WAVE_ID", waveID)) ?? string.Empty;
        }

        /// <summary>
        /// Orders (A) with their lines (B) by the caller's " AND ..." conditions, one row an order.
        /// </summary>
        public DataSet GetOrdersByOrderSelection(string whereSql, string whLoginID, PubParasInfo pubParasInfo)
        {
            // whereSql lands inside the EXISTS, after the join condition, so it must start with
            // AND and may test columns of both B and A. An order matches however many of its lines
            // pass, and an empty whereSql yields every order that has at least one line.
            string sql = string.Format("SELECT A.* FROM {0}ORDERS A WHERE EXISTS (SELECT 1 FROM {0}ORDER_DETAIL B WHERE B.ORDER_ID = A.ORDER_ID {1}) ORDER BY A.ORDER_ID", whLoginID, whereSql);
            return DAHelper.Query(sql);
        }

        public WaveInfo GetWaveByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetWaveByID(null, null, id, whLoginID, pubParasInfo);
        }

        public WaveInfo GetWaveByID(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.First<WaveInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE W.WAVE_ID = @WAVE_ID", DAHelper.Param("WAVE_ID", waveID)));
        }

        public DataSet GetWaveByQueryList(List<string> conditionList, WaveQueryEntity waveQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Delegates to the three-argument overload.
            return GetWaveByQueryList(conditionList, waveQuery, whLoginID);
        }

        /// <summary>
        /// Waves by the BLL's fragments; fragments that end in their own ORDER BY (the RF screens) keep it.
        /// </summary>
        public DataSet GetWaveByQueryList(List<string> lstWhere, WaveQueryEntity queryBase, string whLoginID)
        {
            string where = DAHelper.Where(lstWhere);
            // The joined text is tested in upper case, so "order by" in any letter case counts as
            // the caller's own sort.
            bool ownSort = where.ToUpperInvariant().Contains("ORDER BY");
            // With its own sort, Page receives null for both the query entity and the sort, so it
            // has no sort of its own to add. Otherwise the list is paged by queryBase, highest
            // WAVE_ID first.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + where, ownSort ? null : queryBase, ownSort ? null : "W.WAVE_ID DESC"));
        }

        public int InsertWave(DataBase dataBase, DbTransaction tran, WaveInfo waveInfo, string whLoginID)
        {
            // Both the creation and the update stamps come from LOCALTIMESTAMP.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, waveInfo));
        }

        public int UpdateWave(DataBase dataBase, DbTransaction tran, WaveInfo waveInfo, string whLoginID)
        {
            // CREATED_BY and CREATED_DATE stay as inserted; WAVE_ID is only the key.
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, waveInfo));
        }

        public void UpdateWaveStatus(string waveID, string strWaveStatus, string userID, string whLoginID)
        {
            UpdateWaveStatus(null, null, waveID, strWaveStatus, userID, whLoginID);
        }

        public void UpdateWaveStatus(DataBase dataBase, DbTransaction tran, string waveID, string strWaveStatus, string userID, string whLoginID)
        {
            // Changes only the status and the update stamp; the other columns are left as they
            // are.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}WAVE SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE WAVE_ID = @WAVE_ID", whLoginID),
                DAHelper.Param("STATUS", strWaveStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("WAVE_ID", waveID));
        }
    }
}
