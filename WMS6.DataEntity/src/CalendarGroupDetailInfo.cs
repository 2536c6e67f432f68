/*
 * Holds one detail line of a calendar group: a time span from StartTime to EndTime under a LineID,
 * linked to a RateID. It carries the same CalendarGroupID key that CalendarGroupInfo holds. Each
 * property is a direct wrapper over its private field.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CALENDAR_GROUP_DETAIL table.
    /// </summary>
    [DataContract]
    public class CalendarGroupDetailInfo
    {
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

        /// <summary>
        /// EndTime and StartTime are independent non-nullable DateTime values. Nothing here checks
        /// that EndTime comes after StartTime, and an unset one reads as DateTime.MinValue.
        /// </summary>
        private DateTime end_time;
        [DataMember]
        public DateTime EndTime
        {
            get { return end_time; }
            set { this.end_time = value; }
        }

        /// <summary>
        /// LineID is an int that starts at 0 on a new instance.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string rate_id;
        [DataMember]
        public string RateID
        {
            get { return rate_id; }
            set { this.rate_id = value; }
        }

        private DateTime start_time;
        [DataMember]
        public DateTime StartTime
        {
            get { return start_time; }
            set { this.start_time = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }
    }
}
