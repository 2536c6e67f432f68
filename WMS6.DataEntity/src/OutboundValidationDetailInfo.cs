/*
 * Carries audit stamps, a sequence number and a validation key as a data contract, with each
 * property reading and writing its private backing field unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of an outbound validation, numbered by SeqNo.
    /// </summary>
    [DataContract]
    public class OutboundValidationDetailInfo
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
        /// SeqNo is a plain int, so an instance that is never assigned keeps 0, and the setter
        /// accepts duplicates or negative values.
        /// </summary>
        private int seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return seq_no; }
            set { this.seq_no = value; }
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
        /// ValidationID starts null, and nothing here requires it to be set before the object is
        /// serialized.
        /// </summary>
        private string validation_id;
        [DataMember]
        public string ValidationID
        {
            get { return validation_id; }
            set { this.validation_id = value; }
        }
    }
}
