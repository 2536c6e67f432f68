/*
 * Maintains sites in LOC_SITE, keyed by LOC_SITE_ID. Reads take one warehouse prefix. Inserts,
 * updates and deletes repeat over a list of prefixes inside the caller's transaction and return
 * the sum of the affected rows.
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
    /// 站点 (LOC_SITE)
    /// </summary>
    public class LocSiteDA : ILocSiteDA
    {
        private const string SQL_SELECT = "SELECT LOC_SITE.* FROM {0}LOC_SITE LOC_SITE";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOC_SITE.LOC_SITE_ID = @LOC_SITE_ID";
        /// <summary>
        /// A null IS_ACTIVE is stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOC_SITE (CREATED_BY, CREATED_DATE, LOC_SITE_ID, UPDATED_BY, UPDATED_DATE, DESCR, IS_ACTIVE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @LOC_SITE_ID, @UPDATED_BY, LOCALTIMESTAMP, @DESCR, COALESCE(@IS_ACTIVE, 'Y'))";
        private const string SQL_UPDATE = "UPDATE {0}LOC_SITE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE LOC_SITE_ID = @LOC_SITE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LOC_SITE WHERE LOC_SITE_ID = @LOC_SITE_ID";

        public bool CheckLocSiteIDUnique(DataBase dataBase, DbTransaction tran, string locSiteID, string whLoginID)
        {
            // Returns true when a site with this ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_SITE_ID", locSiteID));
        }

        public int DeleteLocSite(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            // The deletes are nested: every ID is deleted in every prefix. For example, 2 prefixes
            // and 4 IDs make 8 statements.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < ids.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LOC_SITE_ID", ids[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLocSite(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOC_SITE.LOC_SITE_ID");
        }

        public LocSiteInfo GetLocSiteByID(string locSiteID, string whLoginID)
        {
            return GetLocSiteByID(null, null, locSiteID, whLoginID);
        }

        public LocSiteInfo GetLocSiteByID(DataBase dataBase, DbTransaction tran, string locSiteID, string whLoginID)
        {
            return DAHelper.First<LocSiteInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_SITE_ID", locSiteID)));
        }

        public DataSet GetLocSiteByQueryList(List<string> sqlWhere, LocSiteQueryEntity queryEntity, string whLoginID)
        {
            // Page sorts by LOC_SITE_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOC_SITE.LOC_SITE_ID"));
        }

        public int InsertLocSite(DataBase dataBase, DbTransaction tran, LocSiteInfo locSiteInfo, List<string> dataBaseID)
        {
            int count = 0;
            // The same entity is inserted into each prefix. With 3 prefixes, count reaches 3 when
            // each insert adds one row.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locSiteInfo));
            }
            return count;
        }

        public int UpdateLocSite(DataBase dataBase, DbTransaction tran, LocSiteInfo locSiteInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Each prefix's row with this LOC_SITE_ID is updated. A prefix without the row
                // adds 0 to count.
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locSiteInfo));
            }
            return count;
        }
    }
}
