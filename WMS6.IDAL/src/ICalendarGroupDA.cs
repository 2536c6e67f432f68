using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for calendar group.</summary>
    public interface ICalendarGroupDA
    {
        /// <summary>Returns true when the calendar group ID already exists.</summary>
        bool CheckCalendarGroupIDUnique(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID);

        /// <summary>Deletes the calendar group rows with the given IDs; returns the affected row count.</summary>
        int DeleteCalendarGroup(DataBase dataBase, DbTransaction tran, List<string> calendarGroupIDs, string whLoginID);

        /// <summary>Returns all calendar group rows.</summary>
        DataSet GetAllCalendarGroup(string whLoginID);

        /// <summary>Returns the calendar group with the given ID.</summary>
        CalendarGroupInfo GetCalendarGroupByID(string calendarGroupID, string whLoginID);

        /// <summary>Returns the calendar group with the given ID.</summary>
        CalendarGroupInfo GetCalendarGroupByID(DataBase dataBase, DbTransaction tran, string calendarGroupID, string whLoginID);

        /// <summary>Returns the calendar group rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetCalendarGroupByQueryList(List<string> sqlWhere, CalendarGroupQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the calendar group; returns the affected row count.</summary>
        int InsertCalendarGroup(DataBase dataBase, DbTransaction tran, CalendarGroupInfo calendarGroupInfo, string whLoginID);

        /// <summary>Updates the calendar group; returns the affected row count.</summary>
        int UpdateCalendarGroup(DataBase dataBase, DbTransaction tran, CalendarGroupInfo calendarGroupInfo, string whLoginID);
    }
}
