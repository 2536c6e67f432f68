/*
 * Reads and writes CARTON rows for PostgreSQL warehouses, whose tables are reached by formatting a
 * warehouse prefix (whLoginID, such as "wh01.") in front of the table name. Reads work on one
 * prefix. Insert, update and delete take a list of prefixes, repeat the same statement in each
 * warehouse and sum the affected row counts. Calls given a DataBase and transaction run inside the
 * caller's unit of work, and the short overloads pass null for both.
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
    /// 箱规 (CARTON)
    /// </summary>
    public class CartonDA : ICartonDA
    {
        /// <summary>
        /// {0} takes the warehouse prefix, so "wh01." turns the FROM into wh01.CARTON, while the
        /// CARTON alias keeps the column references the same in every warehouse.
        /// </summary>
        private const string SQL_SELECT = "SELECT CARTON.* FROM {0}CARTON CARTON";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE CARTON.CARTON_ID = @CARTON_ID";
        /// <summary>
        /// Both timestamps come from the database clock at insert time, and a null IS_ACTIVE is
        /// stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CARTON (CARTON_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, CARTON_GROUP, CARTON_TYPE, DESCRIPTION, IS_ACTIVE) VALUES (@CARTON_ID, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @CARTON_GROUP, @CARTON_TYPE, @DESCRIPTION, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored flag instead of clearing it; CREATED_BY and
        /// CREATED_DATE stay as they were inserted.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CARTON SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, CARTON_GROUP = @CARTON_GROUP, CARTON_TYPE = @CARTON_TYPE, DESCRIPTION = @DESCRIPTION, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE CARTON_ID = @CARTON_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CARTON WHERE CARTON_ID = @CARTON_ID";

        public bool CheckCartonUniqueByCartonGroup(string cartonGroup, string whLoginID)
        {
            return CheckCartonUniqueByCartonGroup(null, null, cartonGroup, whLoginID);
        }

        public bool CheckCartonUniqueByCartonGroup(DataBase dataBase, DbTransaction tran, string cartonGroup, string whLoginID)
        {
            // Returns true when at least one carton in the warehouse already has this group.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE CARTON.CARTON_GROUP = @CARTON_GROUP", DAHelper.Param("CARTON_GROUP", cartonGroup));
        }

        public bool CheckCartonUniqueByCartonType(DataBase dataBase, DbTransaction tran, string containerType, string whLoginID)
        {
            // containerType is matched against CARTON_TYPE; the result is true when any carton
            // already has that type.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE CARTON.CARTON_TYPE = @CARTON_TYPE", DAHelper.Param("CARTON_TYPE", containerType));
        }

        /// <summary>
        /// Runs one DELETE per warehouse prefix per ID and sums the rows removed: two prefixes and
        /// three IDs that exist in both give 6, and an ID missing from a warehouse adds 0.
        /// </summary>
        public int DeleteCarton(DataBase dataBase, DbTransaction tran, List<string> cartonIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < cartonIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("CARTON_ID", cartonIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllCarton(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CARTON.CARTON_ID");
        }

        public CartonInfo GetCartonByID(string cartonID, string whLoginID)
        {
            return GetCartonByID(null, null, cartonID, whLoginID);
        }

        public CartonInfo GetCartonByID(DataBase dataBase, DbTransaction tran, string cartonID, string whLoginID)
        {
            return DAHelper.First<CartonInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CARTON_ID", cartonID)));
        }

        public DataSet GetCartonByQueryList(List<string> sqlWhere, CartonQueryEntity queryEntity, string whLoginID)
        {
            // The caller's conditions become the WHERE clause, then DAHelper.Page wraps the query
            // for the paging in queryEntity, passing CARTON.CARTON_ID, the key the unpaged list
            // also sorts by.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "CARTON.CARTON_ID"));
        }

        public int InsertCarton(DataBase dataBase, DbTransaction tran, CartonInfo cartonInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The prefix is formatted in before binding, and the same CartonInfo is inserted
                // into every listed warehouse, so each single-row insert adds 1 and count ends at
                // the number of prefixes.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cartonInfo));
            }
            return count;
        }

        public int UpdateCarton(DataBase dataBase, DbTransaction tran, CartonInfo cartonInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Updates the row with this CARTON_ID in every listed warehouse; a warehouse that
                // lacks it adds 0 to the count.
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cartonInfo));
            }
            return count;
        }
    }
}
