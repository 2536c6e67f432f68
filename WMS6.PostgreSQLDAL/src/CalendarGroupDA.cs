/*
 * Manages calendar groups in CALENDAR_GROUP under a single whLoginID prefix, which string.Format
 * writes into the {0} slot before the table name. Every method takes just one prefix, so each
 * insert, update or delete statement runs once.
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
    /// 日历组 (CALENDAR_GROUP)
    /// </summary>
    public class CalendarGroupDA : ICalendarGroupDA
    {
        private const string SQL_SELECT = "SELECT CALENDAR_GROUP.* FROM {0}CALENDAR_GROUP CALENDAR_GROUP";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE CALENDAR_GROUP.CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID";
        /// <summary>
        /// A null IS_ACTIVE is stored as 'Y'. No date columns are listed, so CREATED_DATE and
        /// UPDATED_DATE are left to the table's defaults.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}CALENDAR_GROUP (CALENDAR_GROUP_ID, CREATED_BY, UPDATED_BY, DESCR, IS_ACTIVE) VALUES (@CALENDAR_GROUP_ID, @CREATED_BY, @UPDATED_BY, @DESCR, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// COALESCE keeps the stored IS_ACTIVE when the entity's value is null, so an update that
        /// leaves it unset does not clear the flag. DESCR is overwritten as given, null included.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CALENDAR_GROUP SET UPDATED_BY = @UPDATED_BY, DESCR = @DESCR, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID";
        private const string SQL_DELETE = "DELETE FROM {0}CALENDAR_GROUP WHERE CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID";

        public bool CheckCalendarGroupIDUnique(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID)
        {
            // Returns true when the group ID is already present, meaning the ID is taken.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupID));
        }

        public int DeleteCalendarGroup(DataBase dataBase, DbTransaction tran, List<string> calendarGroupIDs, string whLoginID)
        {
            int count = 0;
            // One DELETE runs per ID, and the sum counts only IDs that matched. For example,
            // ["G1", "G9"] returns 1 when only G1 exists.
            for (int i = 0; i < calendarGroupIDs.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupIDs[i]));
            }
            return count;
        }

        public DataSet GetAllCalendarGroup(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CALENDAR_GROUP.CALENDAR_GROUP_ID");
        }

        public CalendarGroupInfo GetCalendarGroupByID(string calendarGroupID, string whLoginID)
        {
            return GetCalendarGroupByID(null, null, calendarGroupID, whLoginID);
        }

        public CalendarGroupInfo GetCalendarGroupByID(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID)
        {
            return DAHelper.First<CalendarGroupInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupID)));
        }

        public DataSet GetCalendarGroupByQueryList(List<string> sqlWhere, CalendarGroupQueryEntity queryEntity, string whLoginID)
        {
            // The caller's conditions are appended before paging, which sorts by
            // CALENDAR_GROUP.CALENDAR_GROUP_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "CALENDAR_GROUP.CALENDAR_GROUP_ID"));
        }

        public int InsertCalendarGroup(DataBase dataBase, DbTransaction tran, CalendarGroupInfo calendarGroupInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, calendarGroupInfo));
        }

        public int UpdateCalendarGroup(DataBase dataBase, DbTransaction tran, CalendarGroupInfo calendarGroupInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, calendarGroupInfo));
        }
    }
}
