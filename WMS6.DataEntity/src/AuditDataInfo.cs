/*
 * Carries one audit entry as a serializable record of table name, primary key, column name and old
 * and new values, each a plain string property over its own field. No member validates or formats
 * its value.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the AUDIT_DATA table: one changed column of an audited row.
    /// </summary>
    [DataContract]
    public class AuditDataInfo
    {
        /// <summary>
        /// Action is free text here; AuditAction supplies the strings Insert, Update and Delete,
        /// but any other string, or null, is accepted.
        /// </summary>
        private string action;
        [DataMember]
        public string Action
        {
            get { return action; }
            set { this.action = value; }
        }

        private string col_name;
        [DataMember]
        public string ColName
        {
            get { return col_name; }
            set { this.col_name = value; }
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
        /// Old and new values are strings whatever the column's own type, so numbers and dates are
        /// carried as text.
        /// </summary>
        private string new_value;
        [DataMember]
        public string NewValue
        {
            get { return new_value; }
            set { this.new_value = value; }
        }

        private string old_value;
        [DataMember]
        public string OldValue
        {
            get { return old_value; }
            set { this.old_value = value; }
        }

        /// <summary>
        /// The key is a single string, so a key made of several columns has to be packed into one
        /// value by the caller.
        /// </summary>
        private string primary_key;
        [DataMember]
        public string PrimaryKey
        {
            get { return primary_key; }
            set { this.primary_key = value; }
        }

        private string table_name;
        [DataMember]
        public string TableName
        {
            get { return table_name; }
            set { this.table_name = value; }
        }
    }
}
