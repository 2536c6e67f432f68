/*
 * Holds one bill-of-materials line that pairs a SkuID and OwnerID with a ComponentSkuID, a decimal
 * quantity Qty and a SeqNo position, plus audit fields. The properties are plain wrappers over
 * private fields with [DataMember] on each. The class neither validates the quantity nor keeps
 * SeqNo unique.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BOM_DETAIL table.
    /// </summary>
    [DataContract]
    public class BomDetailInfo
    {
        private string component_sku_id;
        [DataMember]
        public string ComponentSkuID
        {
            get { return component_sku_id; }
            set { this.component_sku_id = value; }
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

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// Qty is decimal, so fractional component quantities are held exactly.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// SeqNo is an int defaulting to 0; ordering or numbering of lines has to be done by
        /// whoever fills these objects.
        /// </summary>
        private int seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return seq_no; }
            set { this.seq_no = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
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
