/*
 * Represents a calendar group header together with its detail lines, which travel as a nested list
 * when the object is serialized. Its other members are the group ID, a description, an active flag
 * and audit user fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CALENDAR_GROUP table.
    /// </summary>
    [DataContract]
    public class CalendarGroupInfo
    {
        /// <summary>
        /// The class never creates this list, so it is null until a caller assigns one; code that
        /// adds or iterates lines must create or null-check it first. Each detail also carries its
        /// own CalendarGroupID, which is not kept in step with this one.
        /// </summary>
        private List<CalendarGroupDetailInfo> calendarGroupDetailInfos;
        [DataMember]
        public List<CalendarGroupDetailInfo> CalendarGroupDetailInfos
        {
            get { return calendarGroupDetailInfos; }
            set { this.calendarGroupDetailInfos = value; }
        }

        private string calendar_group_id;
        [DataMember]
        public string CalendarGroupID
        {
            get { return calendar_group_id; }
            set { this.calendar_group_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }
    }
}
