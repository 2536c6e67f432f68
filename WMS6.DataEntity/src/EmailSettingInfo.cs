/*
 * Holds one email setting entry as a data contract: its EmailSettingID, a description, an IsActive
 * string and audit fields, all stored and returned without change.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the EMAIL_SETTING table.
    /// </summary>
    [DataContract]
    public class EmailSettingInfo
    {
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
        /// Description is the only content field; this class itself holds no server, address or
        /// credential data.
        /// </summary>
        private string description;
        [DataMember]
        public string Description
        {
            get { return description; }
            set { this.description = value; }
        }

        private string email_setting_id;
        [DataMember]
        public string EmailSettingID
        {
            get { return email_setting_id; }
            set { this.email_setting_id = value; }
        }

        /// <summary>
        /// IsActive is a string, so this class does not restrict it to any fixed set of values.
        /// </summary>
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

        /// <summary>
        /// UpdatedDate is not refreshed automatically when other properties change; it holds
        /// whatever the caller assigned, or DateTime.MinValue.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
