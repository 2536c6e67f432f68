/*
 * Reads and writes AREA_DETAIL rows, each linking an area to a zone through the pair AREA_ID and
 * ZONE_ID. Paired public methods forward null for the database and transaction to the overloads
 * that take them. Reads format one whLoginID prefix in front of the table name. Inserts, updates
 * and deletes repeat for each prefix in the list and add up the counts that DAHelper.Execute
 * returns. Deletes come in two forms: by area alone, which removes all of its zones, or by area
 * and zone pairs given as parallel lists.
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
    /// 区域明细 (AREA_DETAIL): the zones of an area
    /// </summary>
    public class AreaDetailDA : IAreaDetailDA
    {
        private const string SQL_SELECT = "SELECT AREA_DETAIL.* FROM {0}AREA_DETAIL AREA_DETAIL";
        /// <summary>
        /// Both the area and the zone must match, and the text keeps the {0} slot from SQL_SELECT.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE AREA_DETAIL.AREA_ID = @AREA_ID AND AREA_DETAIL.ZONE_ID = @ZONE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}AREA_DETAIL (AREA_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, ZONE_ID) VALUES (@AREA_ID, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @ZONE_ID)";
        /// <summary>
        /// Only UPDATED_BY and UPDATED_DATE change, because the other two columns are used to find
        /// the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}AREA_DETAIL SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE AREA_ID = @AREA_ID AND ZONE_ID = @ZONE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}AREA_DETAIL WHERE AREA_ID = @AREA_ID AND ZONE_ID = @ZONE_ID";

        public bool CheckAreaDetailIDUnique(string areaID, string zoneID, string whLoginID)
        {
            return CheckAreaDetailIDUnique(null, null, areaID, zoneID, whLoginID);
        }

        public bool CheckAreaDetailIDUnique(DataBase dataBase, DbTransaction tran, string areaID, string zoneID, string whLoginID)
        {
            // Matches the area and zone pair inside the caller's database and transaction.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("AREA_ID", areaID), DAHelper.Param("ZONE_ID", zoneID));
        }

        public int DeleteAreaDetail(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < areaIDs.Count; i++)
                {
                    // Drops every zone of each listed area, so 2 prefixes and areas ["A1","A2"]
                    // make 4 statements whose counts are summed.
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}AREA_DETAIL WHERE AREA_ID = @AREA_ID", whLoginID), DAHelper.Param("AREA_ID", areaIDs[i]));
                }
            }
            return count;
        }

        public int DeleteAreaDetail(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> zoneIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // areaIDs and zoneIDs are read by the same index, so zoneIDs needs at least as
                // many entries as areaIDs.
                for (int i = 0; i < areaIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("AREA_ID", areaIDs[i]), DAHelper.Param("ZONE_ID", zoneIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllAreaDetail(string whLoginID)
        {
            // Orders by area and then zone, so the zones of each area come together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AREA_DETAIL.AREA_ID, AREA_DETAIL.ZONE_ID");
        }

        public List<AreaDetailInfo> GetAreaDetailByAreaID(string areaID, string whLoginID)
        {
            return GetAreaDetailByAreaID(null, null, areaID, whLoginID);
        }

        public List<AreaDetailInfo> GetAreaDetailByAreaID(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID)
        {
            // Lists all zones of one area in zone order, mapping every row through ToList.
            return DAHelper.ToList<AreaDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE AREA_DETAIL.AREA_ID = @AREA_ID ORDER BY AREA_DETAIL.AREA_ID, AREA_DETAIL.ZONE_ID", DAHelper.Param("AREA_ID", areaID)));
        }

        public AreaDetailInfo GetAreaDetailByID(string areaID, string zoneID, string whLoginID)
        {
            return GetAreaDetailByID(null, null, areaID, zoneID, whLoginID);
        }

        public AreaDetailInfo GetAreaDetailByID(DataBase dataBase, DbTransaction tran, string areaID, string zoneID, string whLoginID)
        {
            // Returns the first row matching the area and zone pair.
            return DAHelper.First<AreaDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("AREA_ID", areaID), DAHelper.Param("ZONE_ID", zoneID)));
        }

        public DataSet GetAreaDetailByQueryList(List<string> sqlWhere, AreaQueryEntity queryEntity, string whLoginID)
        {
            // Pages with an AreaQueryEntity and orders by area and then zone.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "AREA_DETAIL.AREA_ID, AREA_DETAIL.ZONE_ID"));
        }

        public int InsertAreaDetail(AreaDetailInfo areaDetailInfo, List<string> dataBaseID)
        {
            return InsertAreaDetail(null, null, areaDetailInfo, dataBaseID);
        }

        public int InsertAreaDetail(DataBase dataBase, DbTransaction tran, AreaDetailInfo areaDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Binds the entity against this prefix's formatted text, and the counts are summed
                // over all prefixes.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, areaDetailInfo));
            }
            return count;
        }

        public int UpdateAreaDetail(AreaDetailInfo areaDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Passes no database or transaction, unlike the longer InsertAreaDetail overload,
                // which uses the caller's.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, areaDetailInfo));
            }
            return count;
        }
    }
}
