/*
 * Carries one putaway line as a plain data contract: eleven private fields, each behind a public
 * get/set property marked DataMember, with no logic or checks. No Order or Name is set, so
 * DataContractSerializer writes the members under their property names in alphabetical order, and
 * renaming a property changes the serialized form.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A putaway line as the RF screens show it.
    /// </summary>
    [DataContract]
    public class RFPutawayDetailInfo
    {
        private string from_loc;
        /// <summary>
        /// The attribute is on the property, so the serializer goes through the getter and setter.
        /// Keep both: a DataMember property without a setter cannot be deserialized.
        /// </summary>
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        private string inv_trans_id;
        [DataMember]
        public string InvTransID
        {
            get { return inv_trans_id; }
            set { this.inv_trans_id = value; }
        }

        private string lot_id;
        [DataMember]
        public string LotID
        {
            get { return lot_id; }
            set { this.lot_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        /// <summary>
        /// Qty is a decimal value type, so an unset or absent Qty reads as 0. Zero and "not sent"
        /// look the same.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        /// <summary>
        /// ReceiptLineID is a string here, while RFReceiptDetailInfo holds it as an int, so copying
        /// one into the other needs a conversion.
        /// </summary>
        private string receipt_line_id;
        [DataMember]
        public string ReceiptLineID
        {
            get { return receipt_line_id; }
            set { this.receipt_line_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string task_detail_id;
        [DataMember]
        public string TaskDetailID
        {
            get { return task_detail_id; }
            set { this.task_detail_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }
    }
}
