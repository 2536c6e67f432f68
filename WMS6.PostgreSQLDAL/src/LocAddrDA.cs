/*
 * Maintains site addresses in LOC_ADDR, keyed by LOC_ADDR_ID. Reads use one warehouse prefix.
 * Inserts, updates and deletes repeat over a list of prefixes and return the total rows affected.
 * The SQL texts fill in defaults for missing flags, and the insert supplies WH_ID itself when the
 * entity has none.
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
    /// 站点地址 (LOC_ADDR); WH_ID is the warehouse prefix when the caller leaves it empty
    /// </summary>
    public class LocAddrDA : ILocAddrDA
    {
        private const string SQL_SELECT = "SELECT LOC_ADDR.* FROM {0}LOC_ADDR LOC_ADDR";
        /// <summary>
        /// SQL_BY_ID serves both the existence check and the single-row read.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOC_ADDR.LOC_ADDR_ID = @LOC_ADDR_ID";
        /// <summary>
        /// A null IS_WEEKEND_WORK is stored as '0' and a null IS_ACTIVE as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOC_ADDR (WH_ID, LOC_ADDR_ID, LOC_SITE_ID, CONTACT_NAME, TELEPHONE, EMAIL, FAX, PROVINCE, CITY, ZIP, ADDRESS, IS_WEEKEND_WORK, REMARK, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @LOC_ADDR_ID, @LOC_SITE_ID, @CONTACT_NAME, @TELEPHONE, @EMAIL, @FAX, @PROVINCE, @CITY, @ZIP, @ADDRESS, COALESCE(@IS_WEEKEND_WORK, '0'), @REMARK, COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// On update IS_WEEKEND_WORK still defaults to '0', but IS_ACTIVE is written exactly as
        /// given. WH_ID, CREATED_BY and CREATED_DATE are not touched.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}LOC_ADDR SET LOC_SITE_ID = @LOC_SITE_ID, CONTACT_NAME = @CONTACT_NAME, TELEPHONE = @TELEPHONE, EMAIL = @EMAIL, FAX = @FAX, PROVINCE = @PROVINCE, CITY = @CITY, ZIP = @ZIP, ADDRESS = @ADDRESS, IS_WEEKEND_WORK = COALESCE(@IS_WEEKEND_WORK, '0'), REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOC_ADDR_ID = @LOC_ADDR_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LOC_ADDR WHERE LOC_ADDR_ID = @LOC_ADDR_ID";

        public bool CheckLocAddrIDUnique(DataBase dataBase, DbTransaction tran, string locAddrID, string whLoginID)
        {
            // Returns true when an address with this ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_ADDR_ID", locAddrID));
        }

        public int DeleteLocAddr(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            // One DELETE runs per ID per prefix. For example, 2 prefixes and 3 IDs make 6
            // statements, and count is the total rows removed. An empty list of IDs or prefixes
            // returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LOC_ADDR_ID", ids[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLocAddr(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOC_ADDR.LOC_ADDR_ID");
        }

        public LocAddrInfo GetLocAddrByID(string locAddrID, string whLoginID)
        {
            return GetLocAddrByID(null, null, locAddrID, whLoginID);
        }

        public LocAddrInfo GetLocAddrByID(DataBase dataBase, DbTransaction tran, string locAddrID, string whLoginID)
        {
            return DAHelper.First<LocAddrInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_ADDR_ID", locAddrID)));
        }

        public DataSet GetLocAddrByQueryList(List<string> sqlWhere, LocAddrQueryEntity queryEntity, string whLoginID)
        {
            // Page sorts by LOC_ADDR_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOC_ADDR.LOC_ADDR_ID"));
        }

        public int InsertLocAddr(DataBase dataBase, DbTransaction tran, LocAddrInfo locAddrInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // Only a null WhID falls back to the prefix string itself; any other value,
                // including empty, is kept. The extra WH_ID parameter is handed to Bind together
                // with the entity.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locAddrInfo, DAHelper.Param("WH_ID", locAddrInfo.WhID ?? whLoginID)));
            }
            return count;
        }

        public int UpdateLocAddr(DataBase dataBase, DbTransaction tran, LocAddrInfo locAddrInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locAddrInfo));
            }
            return count;
        }
    }
}
