/*
 * Carries one receipt line to and from the RF screens as a DataContract: private fields behind
 * public get/set DataMember properties, with no behaviour of its own. Besides identifiers, it
 * holds four quantities, ten free-form lot attribute strings, the lot's own dates, external lot
 * and vendor, and the destination location, lot and LPN. Nothing here ties the quantities together
 * or checks that the dates are set; whatever fills the object decides that. No Order is given, so
 * members are serialized by property name in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A receipt line as the RF screens show it, with the lot attributes flattened.
    /// </summary>
    [DataContract]
    public class RFReceiptDetailInfo
    {
        /// <summary>
        /// AdjustedQty is a decimal value type, so an unset or absent member deserializes as 0. A
        /// zero adjustment and a missing one look the same.
        /// </summary>
        private decimal adjusted_qty;
        [DataMember]
        public decimal AdjustedQty
        {
            get { return adjusted_qty; }
            set { this.adjusted_qty = value; }
        }

        private string case_id;
        [DataMember]
        public string CaseID
        {
            get { return case_id; }
            set { this.case_id = value; }
        }

        private string condition_code;
        [DataMember]
        public string ConditionCode
        {
            get { return condition_code; }
            set { this.condition_code = value; }
        }

        /// <summary>
        /// ExpectedQty, ReceivedQty, AdjustedQty and RejectedQty are stored separately, and no
        /// property derives one from another. For example, setting ReceivedQty to 8 while
        /// ExpectedQty is 10 leaves RejectedQty and AdjustedQty as they were.
        /// </summary>
        private decimal expected_qty;
        [DataMember]
        public decimal ExpectedQty
        {
            get { return expected_qty; }
            set { this.expected_qty = value; }
        }

        /// <summary>
        /// The ten LotAttr strings are opaque to this class, and any value is accepted, including
        /// null. A null value is written as a nil element because EmitDefaultValue keeps its
        /// default.
        /// </summary>
        private string lot_attr01;
        [DataMember]
        public string LotAttr01
        {
            get { return lot_attr01; }
            set { this.lot_attr01 = value; }
        }

        private string lot_attr02;
        [DataMember]
        public string LotAttr02
        {
            get { return lot_attr02; }
            set { this.lot_attr02 = value; }
        }

        private string lot_attr03;
        [DataMember]
        public string LotAttr03
        {
            get { return lot_attr03; }
            set { this.lot_attr03 = value; }
        }

        private string lot_attr04;
        [DataMember]
        public string LotAttr04
        {
            get { return lot_attr04; }
            set { this.lot_attr04 = value; }
        }

        private string lot_attr05;
        [DataMember]
        public string LotAttr05
        {
            get { return lot_attr05; }
            set { this.lot_attr05 = value; }
        }

        private string lot_attr06;
        [DataMember]
        public string LotAttr06
        {
            get { return lot_attr06; }
            set { this.lot_attr06 = value; }
        }

        private string lot_attr07;
        [DataMember]
        public string LotAttr07
        {
            get { return lot_attr07; }
            set { this.lot_attr07 = value; }
        }

        private string lot_attr08;
        [DataMember]
        public string LotAttr08
        {
            get { return lot_attr08; }
            set { this.lot_attr08 = value; }
        }

        private string lot_attr09;
        [DataMember]
        public string LotAttr09
        {
            get { return lot_attr09; }
            set { this.lot_attr09 = value; }
        }

        private string lot_attr10;
        [DataMember]
        public string LotAttr10
        {
            get { return lot_attr10; }
            set { this.lot_attr10 = value; }
        }

        /// <summary>
        /// LotExpiryDate is a DateTime, not a DateTime?, so a lot without an expiry date still
        /// carries a value: DateTime.MinValue when nothing sets it. Readers can only tell a missing
        /// date by that MinValue.
        /// </summary>
        private DateTime lot_expiry_date;
        [DataMember]
        public DateTime LotExpiryDate
        {
            get { return lot_expiry_date; }
            set { this.lot_expiry_date = value; }
        }

        private string lot_external_lot;
        [DataMember]
        public string LotExternalLot
        {
            get { return lot_external_lot; }
            set { this.lot_external_lot = value; }
        }

        private DateTime lot_produce_date;
        [DataMember]
        public DateTime LotProduceDate
        {
            get { return lot_produce_date; }
            set { this.lot_produce_date = value; }
        }

        /// <summary>
        /// Like LotExpiryDate and LotProduceDate, LotReceiptDate is a value type. These three lot
        /// dates are separate from ReceivedDate further down, and nothing here keeps them equal.
        /// </summary>
        private DateTime lot_receipt_date;
        [DataMember]
        public DateTime LotReceiptDate
        {
            get { return lot_receipt_date; }
            set { this.lot_receipt_date = value; }
        }

        private string lot_vendor_id;
        [DataMember]
        public string LotVendorID
        {
            get { return lot_vendor_id; }
            set { this.lot_vendor_id = value; }
        }

        /// <summary>
        /// LpnID and ToLpnID are two independent members; nothing here copies one into the other.
        /// </summary>
        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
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

        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        /// <summary>
        /// PoLineID is an int while PoID is a string, so an absent line number reads as 0 rather
        /// than null.
        /// </summary>
        private int po_line_id;
        [DataMember]
        public int PoLineID
        {
            get { return po_line_id; }
            set { this.po_line_id = value; }
        }

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        /// <summary>
        /// ReceiptLineID is an int here, unlike the string ReceiptLineID on RFPutawayDetailInfo. A
        /// line whose number was never set or sent gets 0.
        /// </summary>
        private int receipt_line_id;
        [DataMember]
        public int ReceiptLineID
        {
            get { return receipt_line_id; }
            set { this.receipt_line_id = value; }
        }

        private string receipt_type;
        [DataMember]
        public string ReceiptType
        {
            get { return receipt_type; }
            set { this.receipt_type = value; }
        }

        private DateTime received_date;
        [DataMember]
        public DateTime ReceivedDate
        {
            get { return received_date; }
            set { this.received_date = value; }
        }

        private decimal received_qty;
        [DataMember]
        public decimal ReceivedQty
        {
            get { return received_qty; }
            set { this.received_qty = value; }
        }

        private decimal rejected_qty;
        [DataMember]
        public decimal RejectedQty
        {
            get { return rejected_qty; }
            set { this.rejected_qty = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// RowID is an int that is independent of ReceiptLineID; nothing here assigns or checks it.
        /// </summary>
        private int row_id;
        [DataMember]
        public int RowID
        {
            get { return row_id; }
            set { this.row_id = value; }
        }

        private string sku_descr;
        [DataMember]
        public string SkuDescr
        {
            get { return sku_descr; }
            set { this.sku_descr = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status and StatusD are two independent strings, and setting one does not update the
        /// other.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string status_d;
        [DataMember]
        public string StatusD
        {
            get { return status_d; }
            set { this.status_d = value; }
        }

        /// <summary>
        /// ToLoc, ToLot and ToLpnID are plain strings stored beside the lot attributes; nothing
        /// here derives ToLot from those attributes.
        /// </summary>
        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lot;
        [DataMember]
        public string ToLot
        {
            get { return to_lot; }
            set { this.to_lot = value; }
        }

        private string to_lpn_id;
        [DataMember]
        public string ToLpnID
        {
            get { return to_lpn_id; }
            set { this.to_lpn_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        /// <summary>
        /// VendorID and VendorName are stored as separate values, as is LotVendorID above. Nothing
        /// here keeps them consistent, so they can disagree if callers fill them from different
        /// sources.
        /// </summary>
        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }

        private string vendor_name;
        [DataMember]
        public string VendorName
        {
            get { return vendor_name; }
            set { this.vendor_name = value; }
        }

        /// <summary>
        /// WhID sorts last alphabetically, so DataContractSerializer writes it last. A new member
        /// whose name sorts after it would be written after it.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
