/*
 * Serializes one area assignment for a task manager user, holding the user and area IDs, a line
 * number and audit fields, all as plain settable properties.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An area that a task manager user works in.
    /// </summary>
    [DataContract]
    public class TaskManagerUserDetailInfo
    {
        private string area_id;
        [DataMember]
        public string AreaID
        {
            get { return area_id; }
            set { this.area_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// LineID defaults to 0 and is not assigned here, so numbering the lines within a user's
        /// list is up to the caller.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// UserID is repeated on each detail. Adding the detail to a TaskManagerUserInfo list does
        /// not set it, so it matches the parent only if the caller assigns it.
        /// </summary>
        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }
    }
}
