/*
 * Reads and writes AREA rows keyed by AREA_ID. Reads and the ID check format one whLoginID prefix
 * in front of the table name. Inserts, updates and deletes repeat for each prefix in the list and
 * return the summed counts from DAHelper.Execute. The insert and the update treat a null IS_ACTIVE
 * differently, as their SQL shows.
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
    /// 区域 (AREA)
    /// </summary>
    public class AreaDA : IAreaDA
    {
        private const string SQL_SELECT = "SELECT AREA.* FROM {0}AREA AREA";
        /// <summary>
        /// Built from SQL_SELECT at compile time, so it keeps the {0} slot for the prefix.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE AREA.AREA_ID = @AREA_ID";
        /// <summary>
        /// A null IS_ACTIVE is stored as 'Y' through COALESCE.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}AREA (AREA_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE) VALUES (@AREA_ID, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @DESCR, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// A null IS_ACTIVE keeps the row's current value, because COALESCE falls back to the
        /// column itself.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}AREA SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE AREA_ID = @AREA_ID";
        private const string SQL_DELETE = "DELETE FROM {0}AREA WHERE AREA_ID = @AREA_ID";

        public bool CheckAreaIDUnique(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("AREA_ID", areaID));
        }

        public int DeleteArea(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Runs one DELETE per ID per prefix, so 2 prefixes and 3 IDs make 6 statements,
                // and the result adds their counts.
                for (int i = 0; i < areaIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("AREA_ID", areaIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllArea(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AREA.AREA_ID");
        }

        public AreaInfo GetAreaByID(string areaID, string whLoginID)
        {
            return GetAreaByID(null, null, areaID, whLoginID);
        }

        public AreaInfo GetAreaByID(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID)
        {
            // Returns the first row of the keyed select through DAHelper.First.
            return DAHelper.First<AreaInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("AREA_ID", areaID)));
        }

        public DataSet GetAreaByQueryList(List<string> sqlWhere, AreaQueryEntity queryEntity, string whLoginID)
        {
            // The caller's conditions are joined onto the select and paged, ordered by AREA_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "AREA.AREA_ID"));
        }

        public int InsertArea(DataBase dataBase, DbTransaction tran, AreaInfo areaInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Binds the entity against this prefix's formatted text inside the caller's
                // database and transaction.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, areaInfo));
            }
            return count;
        }

        public int UpdateArea(AreaInfo areaInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // Passes no database or transaction, unlike InsertArea, which uses the caller's.
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, areaInfo));
            }
            return count;
        }
    }
}
