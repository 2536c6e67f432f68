/*
 * Reads and writes the count tags of a cycle-count release in a warehouse's CYCLE_COUNT_TAG table,
 * with the warehouse prefix put in for {0}. A tag is keyed by release ID and tag number, where the
 * number arrives as a string and is cast to INTEGER in SQL. The three counting methods report how
 * many tags of a release, a request, or a request within a release have not reached a given
 * status, so a result of 0 means all have. Writes and counts take the caller's DataBase and
 * transaction, while the two tag reads run on their own connection.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 循环盘点标签 (CYCLE_COUNT_TAG): one stock row to count in a release, with its system and counted quantity.
    /// </summary>
    public class CycleCountTagDA : ICycleCountTagDA
    {
        /// <summary>
        /// Already holds the WHERE on RELEASE_ID, so readers add further filters with AND.
        /// </summary>
        private const string SQL_SELECT = "SELECT CCT.* FROM {0}CYCLE_COUNT_TAG CCT WHERE CCT.RELEASE_ID = @RELEASE_ID";
        /// <summary>
        /// Carries its own WHERE with unqualified columns, for the DELETE and UPDATE statements,
        /// which have no alias; a TAG_NO that is not an integer makes the cast fail in the
        /// database.
        /// </summary>
        private const string SQL_KEY = " WHERE RELEASE_ID = @RELEASE_ID AND TAG_NO = CAST(@TAG_NO AS INTEGER)";
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_TAG (WH_ID, RELEASE_ID, TAG_NO, REQUEST_ID, OWNER_ID, SKU_ID, LOT, LOC, LPN_ID, SYS_QTY, COUNT_QTY, COUNT_BY, COUNT_DATE, ADJ_QTY, STATUS, STATUS_MSG, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @RELEASE_ID, @TAG_NO, @REQUEST_ID, @OWNER_ID, @SKU_ID, @LOT, @LOC, @LPN_ID, @SYS_QTY, @COUNT_QTY, @COUNT_BY, @COUNT_DATE, @ADJ_QTY, @STATUS, @STATUS_MSG, @CREATED_BY, @UPDATED_BY)";

        public int DeleteCycleCountTag(DataBase dataBase, DbTransaction tran, string releaseID, string tagNo, string whLoginID)
        {
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}CYCLE_COUNT_TAG" + SQL_KEY, whLoginID), DAHelper.Param("RELEASE_ID", releaseID), DAHelper.Param("TAG_NO", tagNo));
        }

        public int DeleteCycleCountTagByReleaseID(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds @ID0, @ID1 ... and their parameters to ps, so two releases give "IN
            // (@ID0, @ID1)".
            string sql = string.Format("DELETE FROM {0}CYCLE_COUNT_TAG WHERE RELEASE_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// The number of the release's tags not yet in the status.
        /// </summary>
        public int GetCycleCountReleaseStatus(DataBase dataBase, DbTransaction tran, string releaseID, string cycleCountTagStatus, string whLoginID)
        {
            // IS DISTINCT FROM counts tags whose STATUS is null as not in the status: with
            // statuses X, X and null and a status of X, the count is 1.
            string sql = string.Format("SELECT COUNT(*) FROM {0}CYCLE_COUNT_TAG WHERE RELEASE_ID = @RELEASE_ID AND STATUS IS DISTINCT FROM @STATUS", whLoginID);
            // COUNT(*) comes back as a 64-bit value, hence the conversion to int.
            return System.Convert.ToInt32(DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("RELEASE_ID", releaseID), DAHelper.Param("STATUS", cycleCountTagStatus)));
        }

        /// <summary>
        /// The number of the request's tags not yet in the status.
        /// </summary>
        public int GetCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string cycleRequestID, string cycleCountTagStatus, string whLoginID)
        {
            string sql = string.Format("SELECT COUNT(*) FROM {0}CYCLE_COUNT_TAG WHERE REQUEST_ID = @REQUEST_ID AND STATUS IS DISTINCT FROM @STATUS", whLoginID);
            return System.Convert.ToInt32(DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("REQUEST_ID", cycleRequestID), DAHelper.Param("STATUS", cycleCountTagStatus)));
        }

        /// <summary>
        /// The number of the request's tags in the release not yet in the status.
        /// </summary>
        public int GetCycleCountRequestStatus(DataBase dataBase, DbTransaction tran, string requestID, string releaseID, string cycleCountTagStatus, string whLoginID)
        {
            string sql = string.Format("SELECT COUNT(*) FROM {0}CYCLE_COUNT_TAG WHERE REQUEST_ID = @REQUEST_ID AND RELEASE_ID = @RELEASE_ID AND STATUS IS DISTINCT FROM @STATUS", whLoginID);
            return System.Convert.ToInt32(DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("REQUEST_ID", requestID), DAHelper.Param("RELEASE_ID", releaseID), DAHelper.Param("STATUS", cycleCountTagStatus)));
        }

        public CycleCountTagInfo GetCycleCountTagByID(string releaseID, string tagNo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Adds AND rather than WHERE because SQL_SELECT already filters by release.
            string sql = string.Format(SQL_SELECT, whLoginID) + " AND CCT.TAG_NO = CAST(@TAG_NO AS INTEGER)";
            return DAHelper.First<CycleCountTagInfo>(DAHelper.Query(sql, DAHelper.Param("RELEASE_ID", releaseID), DAHelper.Param("TAG_NO", tagNo)));
        }

        public List<CycleCountTagInfo> GetCycleCountTagByReleaseID(string releaseID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns an empty list when the release has no tags.
            return DAHelper.ToList<CycleCountTagInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CCT.TAG_NO", DAHelper.Param("RELEASE_ID", releaseID)));
        }

        public int InsertCycleCountTag(DataBase dataBase, DbTransaction tran, CycleCountTagInfo cycleCountTagInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Bind takes each column's value from the entity property named for it, for example
            // ReleaseID for RELEASE_ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cycleCountTagInfo));
        }

        /// <summary>
        /// Records the count of the tag: counted quantity, difference, who counted, status.
        /// </summary>
        public int UpdateCycleCountTagQty(DataBase dataBase, DbTransaction tran, CycleCountTagInfo cycleCountTagInfo, string whLoginID)
        {
            // RELEASE_ID and TAG_NO for the key also come from the entity; COUNT_DATE falls back
            // to the current time when the entity's date is unset, and UPDATED_DATE is always set
            // to it.
            string sql = string.Format("UPDATE {0}CYCLE_COUNT_TAG SET COUNT_QTY = @COUNT_QTY, ADJ_QTY = @ADJ_QTY, COUNT_BY = @COUNT_BY, COUNT_DATE = COALESCE(@COUNT_DATE, LOCALTIMESTAMP), STATUS = @STATUS, STATUS_MSG = @STATUS_MSG, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cycleCountTagInfo));
        }
    }
}
