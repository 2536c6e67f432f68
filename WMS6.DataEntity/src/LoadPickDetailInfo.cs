/*
 * Represents one LOAD_PICK_DETAIL row, pairing a LoadID and LineID with a PickDetailID, as a data
 * contract whose properties do nothing but get and set their fields. LoadHeaderInfo carries a list
 * of these in LoadPickDetailInfos.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LOAD_PICK_DETAIL table.
    /// </summary>
    [DataContract]
    public class LoadPickDetailInfo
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
        /// LineID defaults to 0 when it is never set or is absent from incoming data.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string load_id;
        [DataMember]
        public string LoadID
        {
            get { return load_id; }
            set { this.load_id = value; }
        }

        /// <summary>
        /// PickDetailID is a plain string; this class does not check it against anything.
        /// </summary>
        private string pick_detail_id;
        [DataMember]
        public string PickDetailID
        {
            get { return pick_detail_id; }
            set { this.pick_detail_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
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
