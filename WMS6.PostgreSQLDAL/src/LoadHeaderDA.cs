/*
 * Keeps load headers in LOAD_HEADER and carries a status change from a load out to its lines and
 * to their shipping orders. All SQL is kept in constants with {0} standing for the warehouse
 * prefix. A status change runs three statements through SetStatus in one transaction. That
 * transaction is either the caller's or one opened by the overload without dataBase and tran,
 * which commits on success and otherwise rolls back and rethrows.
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
    /// 装车单 (LOAD_HEADER)
    /// </summary>
    public class LoadHeaderDA : ILoadHeaderDA
    {
        private const string SQL_SELECT = "SELECT LH.* FROM {0}LOAD_HEADER LH";
        /// <summary>
        /// UPDATED_DATE is stamped with LOCALTIMESTAMP. CREATED_DATE is not in the column list, so
        /// it gets whatever the table supplies.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOAD_HEADER (CARRIER_ID, CREATED_BY, LOAD_ID, STATUS, UPDATED_BY, UPDATED_DATE, DEPARTURE_TIME, DOOR, EXTERNAL_ID, ROUTE, VEHICLE_NUMBER) VALUES (@CARRIER_ID, @CREATED_BY, @LOAD_ID, @STATUS, @UPDATED_BY, LOCALTIMESTAMP, @DEPARTURE_TIME, @DOOR, @EXTERNAL_ID, @ROUTE, @VEHICLE_NUMBER)";
        private const string SQL_UPDATE = "UPDATE {0}LOAD_HEADER SET CARRIER_ID = @CARRIER_ID, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DEPARTURE_TIME = @DEPARTURE_TIME, DOOR = @DOOR, EXTERNAL_ID = @EXTERNAL_ID, ROUTE = @ROUTE, VEHICLE_NUMBER = @VEHICLE_NUMBER WHERE LOAD_ID = @LOAD_ID";
        private const string SQL_STATUS = "UPDATE {0}LOAD_HEADER SET STATUS = @STATUS, UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE LOAD_ID = @LOAD_ID";
        private const string SQL_DETAIL_STATUS = "UPDATE {0}LOAD_DETAIL SET STATUS = @STATUS, UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE LOAD_ID = @LOAD_ID";
        /// <summary>
        /// {0} appears twice and string.Format fills both with the same prefix. Orders are found
        /// through LOAD_DETAIL, so only orders with a line on this load change.
        /// </summary>
        private const string SQL_ORDER_STATUS = "UPDATE {0}ORDERS SET STATUS = @STATUS, UPDATED_BY = @USER_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID IN (SELECT ORDER_ID FROM {0}LOAD_DETAIL WHERE LOAD_ID = @LOAD_ID)";

        public bool CheckLoadHeaderIDUnique(string loadID, string whLoginID)
        {
            // Returns true when a header with this LOAD_ID already exists.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}LOAD_HEADER WHERE LOAD_ID = @LOAD_ID", whLoginID), DAHelper.Param("LOAD_ID", loadID));
        }

        public int DeleteLoadHeader(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Only headers are removed here; rows in LOAD_DETAIL stay as they are.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}LOAD_HEADER WHERE LOAD_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllLoadHeader(string whLoginID)
        {
            // Sorted by LOAD_ID descending, as text or number, whichever the column is.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LH.LOAD_ID DESC");
        }

        public LoadHeaderInfo GetLoadHeaderByID(string loadID, string whLoginID)
        {
            return GetLoadHeaderByID(null, null, loadID, whLoginID);
        }

        public LoadHeaderInfo GetLoadHeaderByID(DataBase dataBase, DbTransaction tran, string loadID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE LH.LOAD_ID = @LOAD_ID";
            return DAHelper.First<LoadHeaderInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LOAD_ID", loadID)));
        }

        /// <summary>
        /// RFOutboundBLL's fragments carry their own ORDER BY; then no sort is added.
        /// </summary>
        public DataSet GetLoadHeaderByQueryList(List<string> lstWhere, LoadHeaderQueryEntity loadHeaderQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            string where = DAHelper.Where(lstWhere);
            // ToUpperInvariant makes the check case-insensitive, so a fragment ending in "order by
            // lh.status" also counts. When a fragment has its own ORDER BY, Page receives neither
            // the query entity nor a sort.
            string sort = where.ToUpperInvariant().Contains("ORDER BY") ? null : "LH.LOAD_ID DESC";
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + where, sort == null ? null : loadHeaderQueryEntity, sort));
        }

        public int InsertLoadHeader(DataBase dataBase, DbTransaction tran, LoadHeaderInfo loadHeaderInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, loadHeaderInfo));
        }

        /// <summary>
        /// Sets the status on the load, its lines and their shipping orders; returns the status, or "" when there is no such load.
        /// </summary>
        public string UpdateLoadAndOrderStatusByLoadID(DataBase dataBase, DbTransaction tran, string status, string loadID, string userID, string whLoginID)
        {
            // The header goes first: zero rows means there is no such load. Returning here leaves
            // the orders and lines untouched.
            if (SetStatus(dataBase, tran, SQL_STATUS, status, loadID, userID, whLoginID) == 0)
            {
                return string.Empty;
            }
            // Both of these statements select by LOAD_ID, and the line update does not change
            // LOAD_ID. So the order subquery sees the same lines whichever of the two runs first.
            SetStatus(dataBase, tran, SQL_ORDER_STATUS, status, loadID, userID, whLoginID);
            SetStatus(dataBase, tran, SQL_DETAIL_STATUS, status, loadID, userID, whLoginID);
            return status;
        }

        public string UpdateLoadAndOrderStatusByLoadID(string status, string loadID, string userID, string whLoginID)
        {
            // A fresh connection and transaction let the three statements commit or roll back
            // together.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                string result = UpdateLoadAndOrderStatusByLoadID(dataBase, tran, status, loadID, userID, whLoginID);
                tran.Commit();
                return result;
            }
            catch
            {
                // The rollback undoes any partial status change, and the bare throw passes the
                // original exception to the caller.
                tran.Rollback();
                throw;
            }
            finally
            {
                // The connection is closed on every path, after a commit as well as after a
                // rollback.
                conn.Close();
            }
        }

        private static int SetStatus(DataBase dataBase, DbTransaction tran, string sql, string status, string loadID, string userID, string whLoginID)
        {
            // The prefix is formatted into the given text, and the same three parameters are bound
            // for each of the three status statements.
            return DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Param("STATUS", status), DAHelper.Param("LOAD_ID", loadID), DAHelper.Param("USER_ID", userID));
        }

        public int UpdateLoadHeader(DataBase dataBase, DbTransaction tran, LoadHeaderInfo loadHeaderInfo, string whLoginID)
        {
            // Every listed column is overwritten, keyed by LOAD_ID. CREATED_BY is not in the SET,
            // so it keeps its value.
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, loadHeaderInfo));
        }
    }
}
