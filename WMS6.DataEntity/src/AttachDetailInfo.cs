/*
 * Serializable holder for one attachment detail line. Each [DataMember] property passes its value
 * straight to a private field, with null strings, 0 for LineID and DateTime.MinValue for dates as
 * defaults.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ATTACH_DETAIL table.
    /// </summary>
    [DataContract]
    public class AttachDetailInfo
    {
        private string attach_id;
        [DataMember]
        public string AttachID
        {
            get { return attach_id; }
            set { this.attach_id = value; }
        }

        /// <summary>
        /// AttachName and AttachType are free text; this class checks neither that they agree nor
        /// that either is set.
        /// </summary>
        private string attach_name;
        [DataMember]
        public string AttachName
        {
            get { return attach_name; }
            set { this.attach_name = value; }
        }

        private string attach_type;
        [DataMember]
        public string AttachType
        {
            get { return attach_type; }
            set { this.attach_type = value; }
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
        /// Nothing here keeps LineID unique or positive; when unset it reads 0.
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

        /// <summary>
        /// UpdatedDate is refreshed neither by its setter nor by any other member; it holds the
        /// last assigned value.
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
