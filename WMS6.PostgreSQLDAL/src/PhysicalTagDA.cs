/*
 * Keeps the count tags of physical requests in PHYSICAL_TAG, keyed by request ID plus tag number.
 * A tag is inserted with its system quantity. UpdatePhysicalTagByCount and
 * UpdatePhysicalTagByReCount then store what was counted, and the database computes ADJ_QTY from
 * the stored SYS_QTY, so whichever of the two runs last sets the adjustment. GetPTReviewListByID
 * and GetPhysicalRequestStatus read that state back to find tags whose count disagrees or whose
 * status differs. SQL_SELECT already holds the request filter, so any text appended to it starts
 * with AND or ORDER BY, never a second WHERE.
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
    /// 盘点标签 (PHYSICAL_TAG PT): one stock row of a physical request with its system, counted and recounted
    /// quantity; ADJ_QTY is the difference to post.
    /// </summary>
    public class PhysicalTagDA : IPhysicalTagDA
    {
        private const string SQL_SELECT = "SELECT PT.* FROM {0}PHYSICAL_TAG PT WHERE PT.PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID";
        /// <summary>
        /// Used by the per-tag delete and by the count and recount updates to address one tag by
        /// request ID and tag number.
        /// </summary>
        private const string SQL_KEY = " WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID AND TAG_NO = @TAG_NO";
        /// <summary>
        /// Prefix for partial updates: each method adds its own assignments and WHERE, and the {0}
        /// slot is formatted afterwards with the prefix.
        /// </summary>
        private const string SQL_SET = "UPDATE {0}PHYSICAL_TAG SET ";
        private const string SQL_INSERT = "INSERT INTO {0}PHYSICAL_TAG (ADJ_QTY, COUNT_DATE, COUNT_QTY, CREATED_BY, GROUP_NO, LOC, LOT, LPN_ID, OWNER_ID, PACK_ID, PHYSICAL_REQUEST_ID, RECOUNT_QTY, SKU_ID, STATUS, STATUS_MSG, SYS_QTY, TAG_NO, TEAM_NO, UOM_ID, UPDATED_BY) VALUES (@ADJ_QTY, @COUNT_DATE, @COUNT_QTY, @CREATED_BY, @GROUP_NO, @LOC, @LOT, @LPN_ID, @OWNER_ID, @PACK_ID, @PHYSICAL_REQUEST_ID, @RECOUNT_QTY, @SKU_ID, @STATUS, @STATUS_MSG, @SYS_QTY, @TAG_NO, @TEAM_NO, @UOM_ID, @UPDATED_BY)";
        private const string SQL_UPDATE = "UPDATE {0}PHYSICAL_TAG SET ADJ_QTY = @ADJ_QTY, COUNT_DATE = @COUNT_DATE, COUNT_QTY = @COUNT_QTY, GROUP_NO = @GROUP_NO, LOC = @LOC, LOT = @LOT, LPN_ID = @LPN_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, RECOUNT_QTY = @RECOUNT_QTY, SKU_ID = @SKU_ID, STATUS = @STATUS, STATUS_MSG = @STATUS_MSG, SYS_QTY = @SYS_QTY, TEAM_NO = @TEAM_NO, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID AND TAG_NO = @TAG_NO";

        public int DeletePhysicalTag(List<string> ids, List<string> tagNo, string whLoginID)
        {
            int count = 0;
            for (int i = 0; i < ids.Count; i++)
            {
                // ids and tagNo are paired by index, and each tag number string goes through
                // Convert.ToInt32. So "7" binds 7 and a null string binds 0, while "7a" throws
                // FormatException before that pair's delete runs; earlier pairs stay deleted.
                count += DAHelper.Execute(null, null, string.Format("DELETE FROM {0}PHYSICAL_TAG" + SQL_KEY, whLoginID), DAHelper.Param("PHYSICAL_REQUEST_ID", ids[i]), DAHelper.Param("TAG_NO", System.Convert.ToInt32(tagNo[i])));
            }
            return count;
        }

        /// <summary>
        /// Deletes all tags of the requests.
        /// </summary>
        public int DeletePhysicalTag(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList builds the list text and adds its parameters to ps, so ps is turned into an
            // array only afterwards.
            string sql = string.Format("DELETE FROM {0}PHYSICAL_TAG WHERE PHYSICAL_REQUEST_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllPhysicalTag(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format("SELECT PT.* FROM {0}PHYSICAL_TAG PT ORDER BY PT.PHYSICAL_REQUEST_ID, PT.TAG_NO", whLoginID));
        }

        /// <summary>
        /// The request's tags whose count differs from the system quantity.
        /// </summary>
        public List<PhysicalTagInfo> GetPTReviewListByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Only COUNT_QTY is compared, not RECOUNT_QTY, and IS DISTINCT FROM treats NULL as a
            // value. A tag with SYS_QTY 5 and no COUNT_QTY is listed; one with both NULL is not,
            // and neither is 5 against 5.
            string sql = string.Format(SQL_SELECT, whLoginID) + " AND PT.COUNT_QTY IS DISTINCT FROM PT.SYS_QTY ORDER BY PT.TAG_NO";
            return DAHelper.ToList<PhysicalTagInfo>(DAHelper.Query(sql, DAHelper.Param("PHYSICAL_REQUEST_ID", id)));
        }

        /// <summary>
        /// The number of the request's tags not in the status.
        /// </summary>
        public int GetPhysicalRequestStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID)
        {
            // Counts tags whose status differs from the given one, ignoring case; a NULL status
            // also counts as different. A result of 0 means every tag has the status or the
            // request has no tags. For example, statuses Counted, counted and NULL checked against
            // 'COUNTED' give 1.
            string sql = string.Format("SELECT COUNT(*) FROM {0}PHYSICAL_TAG WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID AND UPPER(STATUS) IS DISTINCT FROM UPPER(@STATUS)", whLoginID);
            return System.Convert.ToInt32(DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID), DAHelper.Param("STATUS", status)));
        }

        public PhysicalTagInfo GetPhysicalTagByID(string id, int tagNo, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPhysicalTagByID(null, null, id, tagNo, whLoginID, pubParasInfo);
        }

        public PhysicalTagInfo GetPhysicalTagByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, int tagNo, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " AND PT.TAG_NO = @TAG_NO";
            return DAHelper.First<PhysicalTagInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID), DAHelper.Param("TAG_NO", tagNo)));
        }

        /// <summary>
        /// The tags that the where-fragments select (PT the tag, TDI its count task).
        /// </summary>
        public DataSet GetPhysicalTagByQueryList(List<string> condition, PhysicalTagQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // TASK_TYPE 'PC' sits in the join condition, not the where, so a tag without such a
            // task still comes back with a null TASK_DETAIL_ID. A tag with several matching tasks
            // appears once per task.
            string sql = string.Format("SELECT PT.*, TDI.TASK_DETAIL_ID FROM {0}PHYSICAL_TAG PT LEFT JOIN {0}TASK_DETAIL TDI ON TDI.DOC_ID = PT.PHYSICAL_REQUEST_ID AND TDI.DOC_LINE_ID = PT.TAG_NO AND TDI.TASK_TYPE = 'PC'", whLoginID) + DAHelper.Where(condition);
            // Pages the rows by request ID, then tag number.
            return DAHelper.Query(DAHelper.Page(sql, requestEntity, "PT.PHYSICAL_REQUEST_ID, PT.TAG_NO"));
        }

        public List<PhysicalTagInfo> GetPhysicalTagListByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.ToList<PhysicalTagInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " ORDER BY PT.TAG_NO", DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID)));
        }

        public List<PhysicalTagInfo> GetPhysicalTagListByID(string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPhysicalTagListByID(null, null, physicalRequestID, whLoginID, pubParasInfo);
        }

        public List<string> GetPhysicalTagNoListByID(string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo)
        {
            List<string> tagNos = new List<string>();
            DataSet ds = DAHelper.Query(string.Format("SELECT PT.TAG_NO FROM {0}PHYSICAL_TAG PT WHERE PT.PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID ORDER BY PT.TAG_NO", whLoginID), DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID));
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Tag numbers are returned in their string form, in the database's TAG_NO order.
                tagNos.Add(row[0].ToString());
            }
            return tagNos;
        }

        public int InsertPhysicalTag(DataBase dataBase, DbTransaction tran, PhysicalTagInfo physicalTagInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, physicalTagInfo));
        }

        public int UpdatePhysicalTag(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        /// <summary>
        /// Records the count: counted quantity, its difference to the system quantity, the team and the status.
        /// </summary>
        public int UpdatePhysicalTagByCount(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID)
        {
            // ADJ_QTY is computed in SQL from the stored SYS_QTY, so a tag with SYS_QTY 10 counted
            // at 8 gets ADJ_QTY -2. A null TEAM_NO keeps the team already on the tag.
            string sql = string.Format(SQL_SET + "COUNT_QTY = @COUNT_QTY, ADJ_QTY = @COUNT_QTY - SYS_QTY, COUNT_DATE = LOCALTIMESTAMP, TEAM_NO = COALESCE(@TEAM_NO, TEAM_NO), STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        /// <summary>
        /// Records the recount: recounted quantity, its difference to the system quantity and the status.
        /// </summary>
        public int UpdatePhysicalTagByReCount(DataBase dataBase, DbTransaction tran, PhysicalTagInfo obj, string whLoginID)
        {
            // Overwrites ADJ_QTY with the recount's difference: SYS_QTY 10 recounted at 9 gives
            // -1, whatever the first count was. COUNT_DATE is stamped again and TEAM_NO is left as
            // it is.
            string sql = string.Format(SQL_SET + "RECOUNT_QTY = @RECOUNT_QTY, ADJ_QTY = @RECOUNT_QTY - SYS_QTY, COUNT_DATE = LOCALTIMESTAMP, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        public int UpdatePhysicalTagStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID)
        {
            // Sets the status of every tag of the request at once, without touching UPDATED_BY.
            string sql = string.Format(SQL_SET + "STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID));
        }

        public int UpdatePhysicalTagStatus(string physicalRequestID, string status, string whLoginID)
        {
            return UpdatePhysicalTagStatus(null, null, physicalRequestID, status, whLoginID);
        }
    }
}
