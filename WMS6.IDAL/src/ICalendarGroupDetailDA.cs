using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for calendar group detail.</summary>
    public interface ICalendarGroupDetailDA
    {
        /// <summary>Deletes the calendar group detail rows with the given IDs; returns the affected row count.</summary>
        int DeleteCalendarGroupDetail(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID);

        /// <summary>Deletes the calendar group detail rows with the given IDs; returns the affected row count.</summary>
        int DeleteCalendarGroupDetail(DataBase dataBase, DbTransaction tran, string calendarGroupID, List<string> lineIDs, string whLoginID);

        /// <summary>Returns all calendar group detail rows.</summary>
        DataSet GetAllCalendarGroupDetail(string whLoginID);

        /// <summary>Returns the calendar group details used by the given rate.</summary>
        List<CalendarGroupDetailInfo> GetCalendarGroupDetailByByRateID(string rateID, string whLoginID);

        /// <summary>Returns the calendar group detail list of the given ID.</summary>
        List<CalendarGroupDetailInfo> GetCalendarGroupDetailByID(string calendarGroupDetailID, string whLoginID);

        /// <summary>Returns the calendar group detail list of the given ID.</summary>
        List<CalendarGroupDetailInfo> GetCalendarGroupDetailByID(DataBase dataBase, DbTransaction tran, string calendarGroupDetailID, string whLoginID);

        /// <summary>Returns the calendar group detail with the given ID.</summary>
        CalendarGroupDetailInfo GetCalendarGroupDetailByID(DataBase dataBase, DbTransaction tran, string calendarGroupID, string lineID, string whLoginID);

        /// <summary>Returns the calendar group detail with the given ID.</summary>
        CalendarGroupDetailInfo GetCalendarGroupDetailByID(string calendarGroupID, string lineID, string whLoginID);

        /// <summary>Returns the calendar group detail rows that match the where-clause list.</summary>
        DataSet GetCalendarGroupDetailByQueryList(List<string> sqlWhere, CalendarGroupQueryEntity calendarGroupQueryEntity, string whLoginID);

        /// <summary>Inserts the calendar group detail; returns the affected row count.</summary>
        int InsertCalendarGroupDetail(CalendarGroupDetailInfo calendarGroupDetailInfo, string whLoginID);

        /// <summary>Updates the calendar group detail; returns the affected row count.</summary>
        int UpdateCalendarGroupDetail(CalendarGroupDetailInfo calendarGroupDetailInfo, string whLoginID);
    }
}
