/*
 * Represents one order line assigned to a wave, keyed by warehouse, wave ID, order ID and line
 * number, with a processing status and audit fields, as a data contract for serialization. It
 * holds no collections, so the full constructor sets every member. The empty constructor leaves
 * strings null, numbers zero and dates at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContractAttribute()] 
    public class WaveDetailInfo
    {
        [DataMember]
        public Int32 RowID
        {
            get;
            set;
        }
        [DataMember]
        public String WhID
        {
            get;
            set;
        }
        [DataMember]
        public String WaveID
        {
            get;
            set;
        }
        [DataMember]
        public String OrderID
        {
            get;
            set;
        }
        /// <summary>
        /// Numeric while OrderID is text, so a line is identified by the pair; zero is also what an
        /// unset instance holds, so a zero here cannot be told apart from never assigned.
        /// </summary>
        [DataMember]
        public Int32 OrderLineID
        {
            get;
            set;
        }
        [DataMember]
        public String ProcessStatus
        {
            get;
            set;
        }
        [DataMember]
        public Byte[] Ts
        {
            get;
            set;
        }
        [DataMember]
        public String CreatedBy
        {
            get;
            set;
        }
        [DataMember]
        public DateTime CreatedDate
        {
            get;
            set;
        }
        [DataMember]
        public String UpdatedBy
        {
            get;
            set;
        }
        [DataMember]
        public DateTime UpdatedDate
        {
            get;
            set;
        }
        public WaveDetailInfo()
        {
        }
        public WaveDetailInfo(Int32 rowid, String wh_id, String wave_id, String order_id, Int32 order_line_id, String process_status, Byte[] ts, String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.WaveID = wave_id;
            this.OrderID = order_id;
            this.OrderLineID = order_line_id;
            this.ProcessStatus = process_status;
            // The passed array is stored by reference, not copied.
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
