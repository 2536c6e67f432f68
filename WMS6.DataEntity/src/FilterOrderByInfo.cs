/*
 * Describes one order-by row of a filter as a serializable data contract, keyed by filter name and
 * line number, with the audit user fields.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the FILTER_ORDER_BY table.
    /// </summary>
    [DataContract]
    public class FilterOrderByInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Ties the row to a filter only by matching name text; no reference to a filter object is
        /// held.
        /// </summary>
        private string filter_name;
        [DataMember]
        public string FilterName
        {
            get { return filter_name; }
            set { this.filter_name = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string record_type;
        [DataMember]
        public string RecordType
        {
            get { return record_type; }
            set { this.record_type = value; }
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
