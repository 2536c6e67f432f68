/*
 * Holds one receipt history record as a data contract that ReceiptInfo carries in its
 * ReceiptHistoryInfos list. Each property is a plain get/set over its own private field, with no
 * validation or logic, so values are stored exactly as assigned and can be set in any order. Only
 * the properties carry DataMember, so DataContractSerializer writes them under their property
 * names, and renaming one changes the serialized form.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A received quantity of a receipt line: where it went and what remains.
    /// </summary>
    [DataContract]
    public class ReceiptHistoryInfo
    {
        /// <summary>
        /// The four decimal quantities default to 0 and accept any value, negatives included;
        /// nothing in this class relates them to one another.
        /// </summary>
        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        private decimal completed_qty;
        [DataMember]
        public decimal CompletedQty
        {
            get { return completed_qty; }
            set { this.completed_qty = value; }
        }

        private string condititon_code;
        [DataMember]
        public string CondititonCode
        {
            get { return condititon_code; }
            set { this.condititon_code = value; }
        }

        /// <summary>
        /// A string rather than a bool: the class does not interpret it, so any value, null
        /// included, is kept as given, and callers decide which strings count as set.
        /// </summary>
        private string is_gen_put_away;
        [DataMember]
        public string IsGenPutAway
        {
            get { return is_gen_put_away; }
            set { this.is_gen_put_away = value; }
        }

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string lot_id;
        [DataMember]
        public string LotID
        {
            get { return lot_id; }
            set { this.lot_id = value; }
        }

        private string lpn;
        [DataMember]
        public string Lpn
        {
            get { return lpn; }
            set { this.lpn = value; }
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

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        private string receipt_line_id;
        [DataMember]
        public string ReceiptLineID
        {
            get { return receipt_line_id; }
            set { this.receipt_line_id = value; }
        }

        private decimal received_qty;
        [DataMember]
        public decimal ReceivedQty
        {
            get { return received_qty; }
            set { this.received_qty = value; }
        }

        /// <summary>
        /// Stored, not computed: RemainQty is never derived here from ReceivedQty, AllocatedQty or
        /// CompletedQty. Changing ReceivedQty from 10 to 12 leaves RemainQty at whatever it held,
        /// so whoever fills the object must keep them consistent.
        /// </summary>
        private decimal remain_qty;
        [DataMember]
        public decimal RemainQty
        {
            get { return remain_qty; }
            set { this.remain_qty = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Free-form string; this class defines and checks no status values.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string trans_id;
        [DataMember]
        public string TransID
        {
            get { return trans_id; }
            set { this.trans_id = value; }
        }

        private string uom;
        [DataMember]
        public string Uom
        {
            get { return uom; }
            set { this.uom = value; }
        }
    }
}
