/*
 * Handles the numbered lines of a calendar group in CALENDAR_GROUP_DETAIL, keyed by
 * CALENDAR_GROUP_ID and an integer LINE_ID that callers pass as a string. Each method takes one
 * whLoginID prefix for the {0} slot. Reads return one line, all lines of a group, or all lines
 * that use a rate, and each list is ordered by group and then line number. The short overloads,
 * and the insert and update, pass null for DataBase and DbTransaction.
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
    /// 日历组明细 (CALENDAR_GROUP_DETAIL); LINE_ID is a number
    /// </summary>
    public class CalendarGroupDetailDA : ICalendarGroupDetailDA
    {
        private const string SQL_SELECT = "SELECT CGD.* FROM {0}CALENDAR_GROUP_DETAIL CGD";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE CGD.CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID AND CGD.LINE_ID = CAST(@LINE_ID AS INTEGER)";
        private const string SQL_INSERT = "INSERT INTO {0}CALENDAR_GROUP_DETAIL (CALENDAR_GROUP_ID, CREATED_BY, END_TIME, LINE_ID, RATE_ID, START_TIME, UPDATED_BY, IS_ACTIVE) VALUES (@CALENDAR_GROUP_ID, @CREATED_BY, @END_TIME, @LINE_ID, @RATE_ID, @START_TIME, @UPDATED_BY, @IS_ACTIVE)";
        /// <summary>
        /// The group and line pick the row. END_TIME, START_TIME, RATE_ID and IS_ACTIVE are
        /// overwritten exactly as given, with no COALESCE.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CALENDAR_GROUP_DETAIL SET END_TIME = @END_TIME, RATE_ID = @RATE_ID, START_TIME = @START_TIME, UPDATED_BY = @UPDATED_BY, IS_ACTIVE = @IS_ACTIVE WHERE CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID AND LINE_ID = CAST(@LINE_ID AS INTEGER)";
        private const string SQL_DELETE = "DELETE FROM {0}CALENDAR_GROUP_DETAIL WHERE CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID AND LINE_ID = CAST(@LINE_ID AS INTEGER)";

        public int DeleteCalendarGroupDetail(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID)
        {
            // Removes every line of the group in one statement and returns how many lines went.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}CALENDAR_GROUP_DETAIL WHERE CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID", whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupID));
        }

        /// <summary>
        /// Deletes only the listed lines of one group, one statement per line ID. Line IDs that
        /// match nothing add 0, and an empty list returns 0.
        /// </summary>
        public int DeleteCalendarGroupDetail(DataBase dataBase, DbTransaction tran, string calendarGroupID, List<string> lineIDs, string whLoginID)
        {
            int count = 0;
            foreach (string lineID in lineIDs)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupID), DAHelper.Param("LINE_ID", lineID));
            }
            return count;
        }

        public DataSet GetAllCalendarGroupDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CGD.CALENDAR_GROUP_ID, CGD.LINE_ID");
        }

        public List<CalendarGroupDetailInfo> GetCalendarGroupDetailByByRateID(string rateID, string whLoginID)
        {
            // Collects lines from every group whose RATE_ID equals rateID, ordered by group and
            // then line.
            return DAHelper.ToList<CalendarGroupDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT, whLoginID) + " WHERE CGD.RATE_ID = @RATE_ID ORDER BY CGD.CALENDAR_GROUP_ID, CGD.LINE_ID", DAHelper.Param("RATE_ID", rateID)));
        }

        public List<CalendarGroupDetailInfo> GetCalendarGroupDetailByID(string calendarGroupDetailID, string whLoginID)
        {
            return GetCalendarGroupDetailByID(null, null, calendarGroupDetailID, whLoginID);
        }

        public List<CalendarGroupDetailInfo> GetCalendarGroupDetailByID(DataBase dataBase, DbTransaction tran, string calendarGroupDetailID, string whLoginID)
        {
            // Despite the parameter name, the value is matched against CALENDAR_GROUP_ID. This
            // returns every line of that group, not a single line.
            return DAHelper.ToList<CalendarGroupDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE CGD.CALENDAR_GROUP_ID = @CALENDAR_GROUP_ID ORDER BY CGD.CALENDAR_GROUP_ID, CGD.LINE_ID", DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupDetailID)));
        }

        public CalendarGroupDetailInfo GetCalendarGroupDetailByID(DataBase dataBase, DbTransaction tran, string calendarGroupID, string lineID, string whLoginID)
        {
            return DAHelper.First<CalendarGroupDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("CALENDAR_GROUP_ID", calendarGroupID), DAHelper.Param("LINE_ID", lineID)));
        }

        public CalendarGroupDetailInfo GetCalendarGroupDetailByID(string calendarGroupID, string lineID, string whLoginID)
        {
            return GetCalendarGroupDetailByID(null, null, calendarGroupID, lineID, whLoginID);
        }

        public DataSet GetCalendarGroupDetailByQueryList(List<string> sqlWhere, CalendarGroupQueryEntity calendarGroupQueryEntity, string whLoginID)
        {
            // The query entity type is the group's, while the paging sort uses the detail's group
            // and line columns.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), calendarGroupQueryEntity, "CGD.CALENDAR_GROUP_ID, CGD.LINE_ID"));
        }

        public int InsertCalendarGroupDetail(CalendarGroupDetailInfo calendarGroupDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, calendarGroupDetailInfo));
        }

        public int UpdateCalendarGroupDetail(CalendarGroupDetailInfo calendarGroupDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, calendarGroupDetailInfo));
        }
    }
}
