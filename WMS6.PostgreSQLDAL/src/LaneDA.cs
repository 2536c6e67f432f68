/*
 * Stores lanes in LANE under a whLoginID prefix filled into each statement's {0}. Lookups and the
 * existence check share one by-ID query and read a single prefix. Inserts, updates and deletes run
 * once for each prefix in dataBaseID and return the summed row count. A NULL status on update
 * leaves the stored STATUS unchanged.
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
    /// 通道 (LANE)
    /// </summary>
    public class LaneDA : ILaneDA
    {
        private const string SQL_SELECT = "SELECT LANE.* FROM {0}LANE LANE";
        /// <summary>
        /// Built from SQL_SELECT as a constant, so the existence check and GetLaneByID run the same
        /// text.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LANE.LANE_ID = @LANE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}LANE (CREATED_BY, CREATED_DATE, LANE_ID, UPDATED_BY, UPDATED_DATE, DOOR, LANE_SEQ, LANE_TYPE, OH_TYPE, OWNER_ID, SKU_ID, STATUS) VALUES (@CREATED_BY, LOCALTIMESTAMP, @LANE_ID, @UPDATED_BY, LOCALTIMESTAMP, @DOOR, @LANE_SEQ, @LANE_TYPE, @OH_TYPE, @OWNER_ID, @SKU_ID, @STATUS)";
        /// <summary>
        /// LANE_ID is only matched, so it never changes; STATUS is the one column that keeps its
        /// stored value when the bound value is NULL.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}LANE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DOOR = @DOOR, LANE_SEQ = @LANE_SEQ, LANE_TYPE = @LANE_TYPE, OH_TYPE = @OH_TYPE, OWNER_ID = @OWNER_ID, SKU_ID = @SKU_ID, STATUS = COALESCE(@STATUS, STATUS) WHERE LANE_ID = @LANE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LANE WHERE LANE_ID = @LANE_ID";

        public bool CheckLaneIDUnique(DataBase dataBase, DbTransaction tran, string laneID, string whLoginID)
        {
            // True when a lane with this ID exists under the prefix.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LANE_ID", laneID));
        }

        public int DeleteLane(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Runs one DELETE per ID per prefix: three IDs over two prefixes run six
                // statements, and IDs that are absent add 0 to count.
                for (int i = 0; i < ids.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LANE_ID", ids[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLane(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LANE.LANE_ID");
        }

        public LaneInfo GetLaneByID(string laneID, string whLoginID)
        {
            return GetLaneByID(null, null, laneID, whLoginID);
        }

        public LaneInfo GetLaneByID(DataBase dataBase, DbTransaction tran, string laneID, string whLoginID)
        {
            return DAHelper.First<LaneInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LANE_ID", laneID)));
        }

        public DataSet GetLaneByQueryList(List<string> sqlWhere, LaneQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LANE.LANE_ID"));
        }

        public int InsertLane(DataBase dataBase, DbTransaction tran, LaneInfo laneInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Adds one row per prefix, so a successful insert under two prefixes returns 2.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, laneInfo));
            }
            return count;
        }

        public int UpdateLane(DataBase dataBase, DbTransaction tran, LaneInfo laneInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Rows are summed across prefixes, and a prefix without the lane adds 0.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, laneInfo));
            }
            return count;
        }
    }
}
