/*
 * Holds one filter configuration detail row as a WCF data contract: a named filter, its statement
 * text, a description, flag columns and audit fields. Properties only pass values to and from
 * private fields, with no validation or trimming. The flag-like columns IsActive and SystemCreated
 * are strings, so whatever text a caller sets is stored and serialized unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the FILTER_CONFIG_DETAIL table.
    /// </summary>
    [DataContract]
    public class FilterConfigDetailInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are non-nullable DateTime values, so an object built without
        /// them carries DateTime.MinValue rather than an absent date.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string filter_name;
        [DataMember]
        public string FilterName
        {
            get { return filter_name; }
            set { this.filter_name = value; }
        }

        /// <summary>
        /// Kept as free text; nothing here parses or checks it, so any content a caller sets
        /// travels as is.
        /// </summary>
        private string filter_statement;
        [DataMember]
        public string FilterStatement
        {
            get { return filter_statement; }
            set { this.filter_statement = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string record_type;
        [DataMember]
        public string RecordType
        {
            get { return record_type; }
            set { this.record_type = value; }
        }

        private string system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { this.system_created = value; }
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
    }
}
