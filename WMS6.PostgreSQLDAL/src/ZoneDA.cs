/*
 * Reads and writes storage zones in ZONE keyed by ZONE_ID. Reads use one whLoginID prefix for the
 * {0} slot. Insert, update and delete repeat the same statement over a list of prefixes and sum
 * the counts. Delete takes the caller's DataBase and transaction, but InsertZone and UpdateZone
 * take neither and pass null for both under every prefix.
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
    /// 库区 (ZONE)
    /// </summary>
    public class ZoneDA : IZoneDA
    {
        private const string SQL_SELECT = "SELECT ZONE.* FROM {0}ZONE ZONE";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE ZONE.ZONE_ID = @ZONE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}ZONE (CREATED_BY, CREATED_DATE, IN_LOC, OUT_LOC, PICK_TO_LOC, UPDATED_BY, UPDATED_DATE, ZONE_ID, IS_ACTIVE, MAX_CASECNT, MAX_CUBE, MAX_WEIGHT) VALUES (@CREATED_BY, LOCALTIMESTAMP, @IN_LOC, @OUT_LOC, @PICK_TO_LOC, @UPDATED_BY, LOCALTIMESTAMP, @ZONE_ID, COALESCE(@IS_ACTIVE, 'Y'), @MAX_CASECNT, @MAX_CUBE, @MAX_WEIGHT)";
        private const string SQL_UPDATE = "UPDATE {0}ZONE SET IN_LOC = @IN_LOC, OUT_LOC = @OUT_LOC, PICK_TO_LOC = @PICK_TO_LOC, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), MAX_CASECNT = @MAX_CASECNT, MAX_CUBE = @MAX_CUBE, MAX_WEIGHT = @MAX_WEIGHT WHERE ZONE_ID = @ZONE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}ZONE WHERE ZONE_ID = @ZONE_ID";

        public bool CheckZoneIDUnique(string zoneID, string whLoginID)
        {
            // Delegates with null DataBase and transaction.
            return CheckZoneIDUnique(null, null, zoneID, whLoginID);
        }

        public bool CheckZoneIDUnique(DataBase dataBase, DbTransaction tran, string zoneID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("ZONE_ID", zoneID));
        }

        public int DeleteZone(DataBase dataBase, DbTransaction tran, List<string> zoneIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // One delete per zone per prefix, so two zones over two prefixes run four
                // statements and return the sum.
                for (int i = 0; i < zoneIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("ZONE_ID", zoneIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllZone(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ZONE.ZONE_ID");
        }

        public ZoneInfo GetZoneByID(string zoneID, string whLoginID)
        {
            return GetZoneByID(null, null, zoneID, whLoginID);
        }

        public ZoneInfo GetZoneByID(DataBase dataBase, DbTransaction tran, string zoneID, string whLoginID)
        {
            return DAHelper.First<ZoneInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("ZONE_ID", zoneID)));
        }

        public DataSet GetZoneByQueryList(List<string> sqlWhere, ZoneQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "ZONE.ZONE_ID"));
        }

        public int InsertZone(ZoneInfo zoneInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Each prefix's insert gets null DataBase and transaction, with parameters built
                // from that prefix's formatted text; the counts are summed.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, zoneInfo));
            }
            return count;
        }

        public int UpdateZone(ZoneInfo zoneInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // A prefix that lacks the zone adds 0 to the total.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, zoneInfo));
            }
            return count;
        }
    }
}
