/*
 * Maintains storage locations in LOCATION, keyed by LOC. Reads and the hold status change work on
 * one warehouse prefix. Updates and deletes repeat over a list of prefixes, while an insert writes
 * to one prefix. Every write runs in the caller's transaction, and the tran-less read overloads
 * pass null for both.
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
    /// 库位 (LOCATION)
    /// </summary>
    public class LocationDA : ILocationDA
    {
        private const string SQL_SELECT = "SELECT LOC.* FROM {0}LOCATION LOC";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOC.LOC = @LOC";
        private const string SQL_INSERT = "INSERT INTO {0}LOCATION (ABC, CHECK_DIG, CREATED_BY, CREATED_DATE, CUBE, CUBIC_CAPACITY, FOOT_PRINT, HEIGHT, IS_ACTIVE, IS_LOSE_ID, IS_MULTI_LOT, IS_MULTI_SKU, LENGTH, LOC, LOC_CATEGORY, LOC_FLAG, LOC_HANDLING, LOC_LEVEL, LOC_TEMPLATE_ID, LOC_USAGE, LOGICAL_LOC, STACK_LIMIT, STATUS, SYSTEM_CREATED, UPDATED_BY, UPDATED_DATE, WEIGHT_CAPACITY, WIDTH, X_COORD, Y_COORD, Z_COORD, ZONE_ID) VALUES (@ABC, @CHECK_DIG, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @CUBIC_CAPACITY, @FOOT_PRINT, @HEIGHT, @IS_ACTIVE, @IS_LOSE_ID, @IS_MULTI_LOT, @IS_MULTI_SKU, @LENGTH, @LOC, @LOC_CATEGORY, @LOC_FLAG, @LOC_HANDLING, @LOC_LEVEL, @LOC_TEMPLATE_ID, @LOC_USAGE, @LOGICAL_LOC, @STACK_LIMIT, @STATUS, @SYSTEM_CREATED, @UPDATED_BY, LOCALTIMESTAMP, @WEIGHT_CAPACITY, @WIDTH, @X_COORD, @Y_COORD, @Z_COORD, @ZONE_ID)";
        /// <summary>
        /// Every column except LOC, CREATED_BY and CREATED_DATE is rewritten, so null fields in
        /// locationInfo clear the stored values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}LOCATION SET ABC = @ABC, CHECK_DIG = @CHECK_DIG, CUBE = @CUBE, CUBIC_CAPACITY = @CUBIC_CAPACITY, FOOT_PRINT = @FOOT_PRINT, HEIGHT = @HEIGHT, IS_ACTIVE = @IS_ACTIVE, IS_LOSE_ID = @IS_LOSE_ID, IS_MULTI_LOT = @IS_MULTI_LOT, IS_MULTI_SKU = @IS_MULTI_SKU, LENGTH = @LENGTH, LOC_CATEGORY = @LOC_CATEGORY, LOC_FLAG = @LOC_FLAG, LOC_HANDLING = @LOC_HANDLING, LOC_LEVEL = @LOC_LEVEL, LOC_TEMPLATE_ID = @LOC_TEMPLATE_ID, LOC_USAGE = @LOC_USAGE, LOGICAL_LOC = @LOGICAL_LOC, STACK_LIMIT = @STACK_LIMIT, STATUS = @STATUS, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WEIGHT_CAPACITY = @WEIGHT_CAPACITY, WIDTH = @WIDTH, X_COORD = @X_COORD, Y_COORD = @Y_COORD, Z_COORD = @Z_COORD, ZONE_ID = @ZONE_ID WHERE LOC = @LOC";
        private const string SQL_DELETE = "DELETE FROM {0}LOCATION WHERE LOC = @LOC";

        public bool CheckLocationIDUnique(string locationID, string whLoginID)
        {
            return CheckLocationIDUnique(null, null, locationID, whLoginID);
        }

        public bool CheckLocationIDUnique(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID)
        {
            // Returns true when the location already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC", locationID));
        }

        public int DeleteLocation(DataBase dataBase, DbTransaction tran, List<string> locationIDs, List<string> dataBaseID)
        {
            int count = 0;
            // One DELETE runs per location per prefix. count totals the rows removed, and empty
            // lists give 0.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < locationIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LOC", locationIDs[i]));
                }
            }
            return count;
        }

        public int ExecuteLocationHold(DataBase dataBase, DbTransaction tran, string holdStatus, string updatedBy, string loc, string whLoginID)
        {
            // Only STATUS and the audit columns change, for one location in one prefix.
            return DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}LOCATION SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOC = @LOC", whLoginID), DAHelper.Param("STATUS", holdStatus), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("LOC", loc));
        }

        public DataSet GetAllLocation(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Sorted by LOC.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOC.LOC");
        }

        public LocationInfo GetLocationByID(string locationID, string whLoginID)
        {
            return GetLocationByID(null, null, locationID, whLoginID);
        }

        public LocationInfo GetLocationByID(string locationID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetLocationByID(null, null, locationID, whLoginID, pubParasInfo);
        }

        public LocationInfo GetLocationByID(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID)
        {
            return DAHelper.First<LocationInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC", locationID)));
        }

        public LocationInfo GetLocationByID(DataBase dataBase, DbTransaction tran, string locationID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs the same query as the overload without pubParasInfo and returns the same row.
            return DAHelper.First<LocationInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC", locationID)));
        }

        public DataSet GetLocationByQueryList(List<string> sqlWhere, LocationQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Page sorts by LOC.LOC.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOC.LOC"));
        }

        public int InsertLocation(DataBase dataBase, DbTransaction tran, LocationInfo locationInfo, string whLoginID)
        {
            // This writes to a single prefix, unlike UpdateLocation and DeleteLocation, which take
            // a list.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locationInfo));
        }

        public int UpdateLocation(DataBase dataBase, DbTransaction tran, LocationInfo locationInfo, List<string> dataBaseID)
        {
            int count = 0;
            // The same entity is applied to every prefix. count sums the rows updated in each.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locationInfo));
            }
            return count;
        }
    }
}
