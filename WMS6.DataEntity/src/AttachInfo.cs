/*
 * Holds one attachment header record as a data contract, pairing identity and document reference
 * fields with audit fields and a list of detail rows. Callers either use the empty constructor and
 * set properties, or pass every scalar value positionally to the full constructor. In both paths
 * the detail list starts null and must be assigned separately before anyone iterates it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContractAttribute()] 
    public class AttachInfo
    {
        [DataMember]
        public Int32 RowID
        {
            get;
            set;
        }
        [DataMember]
        public String AttachID
        {
            get;
            set;
        }
        [DataMember]
        public String DocID
        {
            get;
            set;
        }
        [DataMember]
        public String DocType
        {
            get;
            set;
        }
        [DataMember]
        public String Descr
        {
            get;
            set;
        }
        [DataMember]
        public String Status
        {
            get;
            set;
        }
        [DataMember]
        public String Remark
        {
            get;
            set;
        }
        /// <summary>
        /// The array is kept by reference, so a caller that later edits the array it passed also
        /// changes this object's value.
        /// </summary>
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
        /// <summary>
        /// Neither constructor creates this list, so it stays null until a caller assigns it.
        /// </summary>
        [DataMember]
        public List<AttachDetailInfo> AttachDetailInfos
        {
            get;
            set;
        }
        /// <summary>
        /// Leaves every string and the array null, RowID at zero and both dates at
        /// DateTime.MinValue.
        /// </summary>
        public AttachInfo()
        {
        }
        public AttachInfo(Int32 rowid, String attach_id, String doc_id, String doc_type, String descr, String status, String remark, Byte[] ts, String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.AttachID = attach_id;
            this.DocID = doc_id;
            this.DocType = doc_type;
            this.Descr = descr;
            this.Status = status;
            this.Remark = remark;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
