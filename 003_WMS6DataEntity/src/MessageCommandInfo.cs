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

        private string message_id;
        [DataMember]
        public string MessageID
        {
            get { return message_id; }
            set { this.message_id = value; }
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
    }
}
