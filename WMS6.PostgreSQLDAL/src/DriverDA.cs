/*
 * Reads and writes driver rows in a DRIVER table whose name is prefixed with a whLoginID prefix,
 * building SQL from constant templates and handing it with parameters to DAHelper. Reads and the
 * ID check work on one prefix. Delete, insert and update take a list of prefixes, repeat the same
 * statement in each and add up the affected-row counts. Methods that take a DataBase and
 * DbTransaction pass them to DAHelper unchanged, and the shorter overloads pass null for both.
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
    /// 司机 (DRIVER)
    /// </summary>
    public class DriverDA : IDriverDA
    {
        /// <summary>
        /// {0} is filled with whLoginID with nothing between it and the table name, so the prefix
        /// has to carry its own separator.
        /// </summary>
        private const string SQL_SELECT = "SELECT DR.* FROM {0}DRIVER DR";
        /// <summary>
        /// Both dates come from the database clock rather than the entity, and a null IS_ACTIVE is
        /// stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DRIVER (CARRIER_ID, CREATED_BY, CREATED_DATE, DRIVER_ID, STATUS, UPDATED_BY, UPDATED_DATE, ADDRESS, AGE, CITY, DRIVER_CARD_NO, DRIVER_CARD_TYPE, DRIVER_NAME, ID_CARD, IS_ACTIVE, PROVINCE, SEX, TELEPHONE, ZIP) VALUES (@CARRIER_ID, @CREATED_BY, LOCALTIMESTAMP, @DRIVER_ID, @STATUS, @UPDATED_BY, LOCALTIMESTAMP, @ADDRESS, @AGE, @CITY, @DRIVER_CARD_NO, @DRIVER_CARD_TYPE, @DRIVER_NAME, @ID_CARD, COALESCE(@IS_ACTIVE, 'Y'), @PROVINCE, @SEX, @TELEPHONE, @ZIP)";
        /// <summary>
        /// CREATED_BY and CREATED_DATE keep their values, and a null IS_ACTIVE keeps the stored
        /// flag instead of clearing it. The row is matched on DRIVER_ID alone.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DRIVER SET CARRIER_ID = @CARRIER_ID, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, ADDRESS = @ADDRESS, AGE = @AGE, CITY = @CITY, DRIVER_CARD_NO = @DRIVER_CARD_NO, DRIVER_CARD_TYPE = @DRIVER_CARD_TYPE, DRIVER_NAME = @DRIVER_NAME, ID_CARD = @ID_CARD, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), PROVINCE = @PROVINCE, SEX = @SEX, TELEPHONE = @TELEPHONE, ZIP = @ZIP WHERE DRIVER_ID = @DRIVER_ID";

        public bool CheckDriverIDUnique(DataBase dataBase, DbTransaction tran, string driverID, string whLoginID)
        {
            // Returns true when a row with this DRIVER_ID already exists in the prefixed table, so
            // true means the ID is taken.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DRIVER WHERE DRIVER_ID = @DRIVER_ID", whLoginID), DAHelper.Param("DRIVER_ID", driverID));
        }

        public int DeleteDriver(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            // Counts add up over the prefixes: two IDs present in each of three prefixes return 6,
            // and an empty prefix list runs nothing and returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                // Each prefix gets a new list, so each statement carries only the parameters that
                // its own InList call adds.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DRIVER WHERE DRIVER_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDriver(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DR.DRIVER_ID");
        }

        public DriverInfo GetDriverByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetDriverByID(null, null, id, whLoginID, pubParasInfo);
        }

        public DriverInfo GetDriverByID(DataBase dataBase, DbTransaction tran, string driverID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DR.DRIVER_ID = @DRIVER_ID";
            return DAHelper.First<DriverInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DRIVER_ID", driverID)));
        }

        public DataSet GetDriverByQueryList(List<string> whereList, DriverQueryEntity driverQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Where joins the whereList entries into the SQL text, so they must be SQL conditions,
            // not raw values. DR.DRIVER_ID is the sort key for the page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereList), driverQueryEntity, "DR.DRIVER_ID"));
        }

        public int InsertDriver(DataBase dataBase, DbTransaction tran, DriverInfo driverInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, driverInfo, dataBaseID);
        }

        public int UpdateDriver(DataBase dataBase, DbTransaction tran, DriverInfo driverInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, driverInfo, dataBaseID);
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, DriverInfo driverInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The text is formatted before Bind, so Bind receives the same statement that is
                // executed for this prefix.
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, driverInfo));
            }
            return count;
        }
    }
}
