/*
 * Stores cycle count requests, each a set of start and end values for owner, SKU, location,
 * location level, zone and area, and finds the stock they cover. New requests start with status
 * New, GetCycleCountRequestByCycleCountCriteria lists the New ones, SelectInventoryByCycleRequest
 * reads the stock for where-fragments the caller builds, and the status update then moves a
 * request on. All statements run on the warehouse prefix given in whLoginID.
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
    /// 循环盘点申请 (CYCLE_COUNT_REQUEST): the owner, SKU, location, zone and area ranges to count.
    /// </summary>
    public class CycleCountRequestDA : ICycleCountRequestDA
    {
        private const string SQL_SELECT = "SELECT CCQ.* FROM {0}CYCLE_COUNT_REQUEST CCQ";
        /// <summary>
        /// When the entity gives no status, COALESCE stores 'New', which is what
        /// GetCycleCountRequestByCycleCountCriteria looks for.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_REQUEST (WH_ID, REQUEST_ID, STATUS, OWNER_ID_START, OWNER_ID_END, SKU_ID_START, SKU_ID_END, LOC_START, LOC_END, LOC_LEVEL_START, LOC_LEVEL_END, ZONE_ID_START, ZONE_ID_END, AREA_ID_START, AREA_ID_END, RELEASE_ID, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @REQUEST_ID, COALESCE(@STATUS, 'New'), @OWNER_ID_START, @OWNER_ID_END, @SKU_ID_START, @SKU_ID_END, @LOC_START, @LOC_END, @LOC_LEVEL_START, @LOC_LEVEL_END, @ZONE_ID_START, @ZONE_ID_END, @AREA_ID_START, @AREA_ID_END, @RELEASE_ID, @CREATED_BY, @UPDATED_BY)";
        private const string SQL_UPDATE = "UPDATE {0}CYCLE_COUNT_REQUEST SET WH_ID = @WH_ID, STATUS = @STATUS, OWNER_ID_START = @OWNER_ID_START, OWNER_ID_END = @OWNER_ID_END, SKU_ID_START = @SKU_ID_START, SKU_ID_END = @SKU_ID_END, LOC_START = @LOC_START, LOC_END = @LOC_END, LOC_LEVEL_START = @LOC_LEVEL_START, LOC_LEVEL_END = @LOC_LEVEL_END, ZONE_ID_START = @ZONE_ID_START, ZONE_ID_END = @ZONE_ID_END, AREA_ID_START = @AREA_ID_START, AREA_ID_END = @AREA_ID_END, RELEASE_ID = @RELEASE_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE REQUEST_ID = @REQUEST_ID";

        public int DeleteCycleCountRequest(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps with one parameter per ID, and those parameters are then passed to
            // Execute.
            string sql = string.Format("DELETE FROM {0}CYCLE_COUNT_REQUEST WHERE REQUEST_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllCycleCountRequest(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CCQ.REQUEST_ID");
        }

        /// <summary>
        /// The requests still to be released (New).
        /// </summary>
        public List<CycleCountRequestInfo> GetCycleCountRequestByCycleCountCriteria(DataBase dataBase, DbTransaction tran, CycleCountCriteriaInfo cycleCountCriteriaInfo, string whLoginID)
        {
            // The criteria argument is not used in the query: every request in status New is
            // returned, ordered by ID.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CCQ.STATUS = 'New' ORDER BY CCQ.REQUEST_ID";
            return DAHelper.ToList<CycleCountRequestInfo>(DAHelper.Query(dataBase, tran, sql));
        }

        public CycleCountRequestInfo GetCycleCountRequestByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetCycleCountRequestByID(null, null, id, whLoginID, pubParasInfo);
        }

        public CycleCountRequestInfo GetCycleCountRequestByID(DataBase dataBase, DbTransaction tran, string requestID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CCQ.REQUEST_ID = @REQUEST_ID";
            return DAHelper.First<CycleCountRequestInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("REQUEST_ID", requestID)));
        }

        public DataSet GetCycleCountRequestByQueryList(List<string> queryList, CycleCountRequestQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Sorted by request ID, highest first, after the caller's filters.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), requestEntity, "CCQ.REQUEST_ID DESC"));
        }

        public int InsertCycleCountRequest(DataBase dataBase, DbTransaction tran, CycleCountRequestInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        /// <summary>
        /// The stock (INV) that the where-fragments select, with its location (L) and the area of its zone (A).
        /// </summary>
        public List<CycleCountInventoryInfo> SelectInventoryByCycleRequest(DataBase dataBase, DbTransaction tran, List<string> where, string userID, string whLoginID)
        {
            // Each stock row takes one row per area entry of its zone through the left join to
            // AREA_DETAIL; DISTINCT merges those copies so that the stock is listed once. Stock
            // whose location has no area entry is kept, with A null. The userID argument is not
            // used in the query.
            string sql = string.Format("SELECT DISTINCT INV.OWNER_ID, INV.SKU_ID, INV.LOT, INV.LOC, INV.LPN_ID, INV.QTY FROM {0}INV_LOT_LOC_LPN INV JOIN {0}LOCATION L ON L.LOC = INV.LOC LEFT JOIN {0}AREA_DETAIL A ON A.ZONE_ID = L.ZONE_ID", whLoginID)
                + DAHelper.Where(where) + " ORDER BY INV.LOC, INV.OWNER_ID, INV.SKU_ID, INV.LOT, INV.LPN_ID";
            return DAHelper.ToList<CycleCountInventoryInfo>(DAHelper.Query(dataBase, tran, sql));
        }

        public int UpdateCycleCountRequest(DataBase dataBase, DbTransaction tran, CycleCountRequestInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        public int UpdateCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string status, string cycleRequestID, string whLoginID)
        {
            // Sets only STATUS and UPDATED_DATE; note the argument order: status comes before the
            // request ID.
            string sql = string.Format("UPDATE {0}CYCLE_COUNT_REQUEST SET STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE REQUEST_ID = @REQUEST_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("REQUEST_ID", cycleRequestID));
        }
    }
}
