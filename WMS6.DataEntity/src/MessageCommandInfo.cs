/*
 * Carries one message command record across a data-contract boundary. Each public property wraps
 * one private field with no validation, defaults or change tracking, so whatever a caller sets is
 * exactly what is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A message command row, keyed by MessageID.
    /// </summary>
    [DataContract]
    public class MessageCommandInfo
    {
        private string created_by;
        /// <summary>
        /// [DataMember] is on the property, not the field, so the serialized member is named after
        /// the property (CreatedBy, not created_by).
        /// </summary>
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so a record that was never assigned one holds
        /// DateTime.MinValue and serializes that value rather than omitting it.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// IsActive, MessageIsRead and MessageIsSend are strings, not bools, so any text including
        /// null is accepted; the code that reads them decides what the values mean.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// MessageID has no uniqueness or null check here, and RowID is a separate int that stays 0
        /// until set.
        /// </summary>
        private string message_id;
        [DataMember]
        public string MessageID
        {
            get { return message_id; }
            set { this.message_id = value; }
        }

        private string message_is_read;
        [DataMember]
        public string MessageIsRead
        {
            get { return message_is_read; }
            set { this.message_is_read = value; }
        }

        private string message_is_send;
        [DataMember]
        public string MessageIsSend
        {
            get { return message_is_send; }
            set { this.message_is_send = value; }
        }

        private string message_title;
        [DataMember]
        public string MessageTitle
        {
            get { return message_title; }
            set { this.message_title = value; }
        }

        private string message_type;
        [DataMember]
        public string MessageType
        {
            get { return message_type; }
            set { this.message_type = value; }
        }

        private int row_id;
        [DataMember]
        public int RowID
        {
            get { return row_id; }
            set { this.row_id = value; }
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

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
