/*
 * Keeps the order lines of waves in WAVE_DETAIL under the whLoginID prefix. It inserts lines,
 * deletes them by wave or by orders within a wave, and reads them by wave or by order. It sets
 * PROCESS_STATUS for a whole wave, an order, one order line, or one batched line. Every status
 * change goes through SetStatus, which joins the shared UPDATE head with the caller's WHERE
 * condition and adds the status and user parameters. Several overloads share a name and string
 * parameters, so the argument count decides which runs. The delegating overloads without a
 * DataBase and DbTransaction pass null for both.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 波次明细 (WAVE_DETAIL): a wave's order lines and their process status.
    /// </summary>
    public class WaveDetailDA : IWaveDetailDA
    {
        private const string SQL_SELECT = "SELECT WD.* FROM {0}WAVE_DETAIL WD";
        private const string SQL_INSERT = "INSERT INTO {0}WAVE_DETAIL (CREATED_DATE, UPDATED_DATE, WH_ID, WAVE_ID, ORDER_ID, ORDER_LINE_ID, PROCESS_STATUS, CREATED_BY, UPDATED_BY) VALUES (LOCALTIMESTAMP, LOCALTIMESTAMP, @WH_ID, @WAVE_ID, @ORDER_ID, @ORDER_LINE_ID, @PROCESS_STATUS, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Keyed by wave, order and line; WAVE_ID, ORDER_ID and ORDER_LINE_ID themselves are never
        /// changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}WAVE_DETAIL SET UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID, PROCESS_STATUS = @PROCESS_STATUS, UPDATED_BY = @UPDATED_BY WHERE WAVE_ID = @WAVE_ID AND ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = @ORDER_LINE_ID";
        /// <summary>
        /// Ends in "WHERE " and uses the WD alias; SetStatus appends the condition, which must
        /// refer to WD and must not be empty.
        /// </summary>
        private const string SQL_STATUS = "UPDATE {0}WAVE_DETAIL WD SET PROCESS_STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ";

        public bool CheckWaveDetailIDUnique(DataBase dataBase, DbTransaction tran, string waveID, string orderID, string whLoginID)
        {
            // True when the order has any line in the wave.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID AND ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("WAVE_ID", waveID), DAHelper.Param("ORDER_ID", orderID));
        }

        /// <summary>
        /// Deletes the lines of the waves.
        /// </summary>
        public int DeleteWaveDetail(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Removes every line of each listed wave.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}WAVE_DETAIL WHERE WAVE_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        /// <summary>
        /// Deletes the orders' lines from the wave.
        /// </summary>
        public int DeleteWaveDetail(DataBase dataBase, DbTransaction tran, string waveID, List<string> ids, string whLoginID)
        {
            // ps starts with @WAVE_ID, and InList appends the IN-list parameters to it; only the
            // listed orders' lines in this one wave are deleted.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("WAVE_ID", waveID) };
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID AND ORDER_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllWaveDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY WD.WAVE_ID, WD.ORDER_ID, WD.ORDER_LINE_ID");
        }

        /// <summary>
        /// The orders of the wave (the parameter is the wave ID).
        /// </summary>
        public List<OrdersInfo> GetOrdersInfoByWaveID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The IN over WAVE_DETAIL yields each order once, even when several of its lines are
            // in the wave.
            string sql = string.Format("SELECT O.* FROM {0}ORDERS O WHERE O.ORDER_ID IN (SELECT ORDER_ID FROM {0}WAVE_DETAIL WHERE WAVE_ID = @WAVE_ID) ORDER BY O.ORDER_ID", whLoginID);
            return DAHelper.ToList<OrdersInfo>(DAHelper.Query(sql, DAHelper.Param("WAVE_ID", orderID)));
        }

        public WaveDetailInfo GetWaveDetailByOrderID(string orderID, string whLoginID)
        {
            return GetWaveDetailByOrderID(null, null, orderID, whLoginID);
        }

        public WaveDetailInfo GetWaveDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE WD.ORDER_ID = @ORDER_ID ORDER BY WD.CREATED_DATE DESC, WD.ORDER_LINE_ID LIMIT 1";
            return DAHelper.First<WaveDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public List<WaveDetailInfo> GetWaveDetailListByID(string waveID, string whLoginID)
        {
            return GetWaveDetailListByID(null, null, waveID, whLoginID);
        }

        public List<WaveDetailInfo> GetWaveDetailListByID(DataBase dataBase, DbTransaction tran, string waveID, string whLoginID)
        {
            // Returns the wave's lines ordered by order, then line.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE WD.WAVE_ID = @WAVE_ID ORDER BY WD.ORDER_ID, WD.ORDER_LINE_ID";
            return DAHelper.ToList<WaveDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("WAVE_ID", waveID)));
        }

        public int InsertWaveDetail(DataBase dataBase, DbTransaction tran, WaveDetailInfo waveDetailInfo, string whLoginID)
        {
            // Both the creation and the update stamps come from LOCALTIMESTAMP.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, waveDetailInfo));
        }

        public int UpdateWaveDetail(WaveDetailInfo waveDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Passes null for the DataBase and transaction, and no overload takes them. Returns 0
            // when no line matches the wave, order and line.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, waveDetailInfo));
        }

        public void UpdateWaveDetailStatusByOrderID(string orderID, string lineID, string status, string updatedBy, string whLoginID)
        {
            // This seven-argument call, which includes lineID, reaches the line-level overload;
            // the four-string overload below reaches the whole-order one.
            UpdateWaveDetailStatusByOrderID(null, null, orderID, lineID, status, updatedBy, whLoginID);
        }

        public void UpdateWaveDetailStatusByOrderID(string orderID, string orderStatus, string updatedBy, string whLoginID)
        {
            // The six-argument call reaches the whole-order overload.
            UpdateWaveDetailStatusByOrderID(null, null, orderID, orderStatus, updatedBy, whLoginID);
        }

        public void UpdateWaveDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string ordersStatus, string userID, string whLoginID)
        {
            // Gives every wave line of the order the status, in every wave that holds it.
            SetStatus(dataBase, tran, whLoginID, "WD.ORDER_ID = @ORDER_ID", ordersStatus, userID, DAHelper.Param("ORDER_ID", orderID));
        }

        public void UpdateWaveDetailStatusByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string status, string updatedBy, string whLoginID)
        {
            // ORDER_LINE_ID is compared as an integer, so lineID is parsed first. A non-numeric
            // string throws FormatException, and null throws ArgumentNullException, before any SQL
            // runs.
            SetStatus(dataBase, tran, whLoginID, "WD.ORDER_ID = @ORDER_ID AND WD.ORDER_LINE_ID = @LINE_ID", status, updatedBy, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        public void UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(string orderID, string orderLineID, string strOrderDetailStatus, string userID, string whLoginID)
        {
            UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(null, null, orderID, orderLineID, strOrderDetailStatus, userID, whLoginID);
        }

        /// <summary>
        /// Sets the status of the line in its waves when the order line is batched (BATCH_FLAG = 'Y').
        /// </summary>
        public void UpdateWaveDetailStatusByOrderIDAndBatchFlagIsY(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, string userID, string whLoginID)
        {
            // The EXISTS limits the update to a line whose ORDER_DETAIL row has BATCH_FLAG 'Y'.
            // For any other line, nothing is updated and no error is raised.
            string where = string.Format("WD.ORDER_ID = @ORDER_ID AND WD.ORDER_LINE_ID = @LINE_ID AND EXISTS (SELECT 1 FROM {0}ORDER_DETAIL OD WHERE OD.ORDER_ID = WD.ORDER_ID AND OD.LINE_ID = WD.ORDER_LINE_ID AND OD.BATCH_FLAG = 'Y')", whLoginID);
            // orderLineID is parsed to int the same way as in the line-level overload, with the
            // same exceptions on bad input.
            SetStatus(dataBase, tran, whLoginID, where, status, userID, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", int.Parse(orderLineID)));
        }

        public void UpdateWaveDetailStatusByWaveID(DataBase dataBase, DbTransaction tran, string waveID, string status, string userID, string whLoginID)
        {
            // Sets the status of every line in the wave.
            SetStatus(dataBase, tran, whLoginID, "WD.WAVE_ID = @WAVE_ID", status, userID, DAHelper.Param("WAVE_ID", waveID));
        }

        private static void SetStatus(DataBase dataBase, DbTransaction tran, string whLoginID, string where, string status, string userID, params DbParameter[] ps)
        {
            // The caller's key parameters come first, then @STATUS and @UPDATED_BY, which
            // SQL_STATUS names in its SET list.
            List<DbParameter> all = new List<DbParameter>(ps) { DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID) };
            // The row count from Execute is not returned, so callers cannot tell whether any line
            // matched.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID) + where, all.ToArray());
        }
    }
}
