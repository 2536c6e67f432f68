/*
 * Represents one inventory row as a data contract. The row carries location, lot and LPN
 * identifiers, owner, SKU with its description, lot dates and attributes, vendor, status, and the
 * decimal quantity members. Each member is a private field behind a [DataMember] get/set property
 * with no checks. AvailableQty and the other quantities are stored as supplied, not computed from
 * one another. There are no constructors beyond the implicit one, and no audit or warehouse
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One inventory row (lot, location, LPN with its lot attributes and quantities).
    /// </summary>
    [DataContract]
    public class InventoryInfo
    {
        /// <summary>
        /// All quantities here are decimal, so values such as 0.1m + 0.2m stay exactly 0.3m when
        /// callers add them.
        /// </summary>
        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        private decimal archive_qty;
        [DataMember]
        public decimal ArchiveQty
        {
            get { return archive_qty; }
            set { this.archive_qty = value; }
        }

        /// <summary>
        /// AvailableQty is a stored value only. Setting Qty, AllocatedQty or PickedQty afterwards
        /// leaves it unchanged.
        /// </summary>
        private decimal available_qty;
        [DataMember]
        public decimal AvailableQty
        {
            get { return available_qty; }
            set { this.available_qty = value; }
        }

        private decimal expected_qty;
        [DataMember]
        public decimal ExpectedQty
        {
            get { return expected_qty; }
            set { this.expected_qty = value; }
        }

        /// <summary>
        /// ExpiryDate, ProduceDate and ReceiptDate are non-nullable. A row with no such date reads
        /// as DateTime.MinValue.
        /// </summary>
        private DateTime expiry_date;
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { this.expiry_date = value; }
        }

        private string external_lot;
        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { this.external_lot = value; }
        }

        /// <summary>
        /// IsLpnPick is a string rather than a bool, so the flag text is passed through as it
        /// arrives. Ordinary string comparison against it is ordinal and case-sensitive.
        /// </summary>
        private string is_lpn_pick;
        [DataMember]
        public string IsLpnPick
        {
            get { return is_lpn_pick; }
            set { this.is_lpn_pick = value; }
        }

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// The lot attributes are plain strings with no parsing or checks. Their content is
        /// whatever the filler assigns.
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

        /// <summary>
        /// PendingMoveIn and PickinprocessQty are decimal like the other quantities. They are not
        /// folded into AvailableQty by this class.
        /// </summary>
        private decimal pending_move_in;
        [DataMember]
        public decimal PendingMoveIn
        {
            get { return pending_move_in; }
            set { this.pending_move_in = value; }
        }

        private decimal picked_qty;
        [DataMember]
        public decimal PickedQty
        {
            get { return picked_qty; }
            set { this.picked_qty = value; }
        }

        private decimal pickinprocess_qty;
        [DataMember]
        public decimal PickinprocessQty
        {
            get { return pickinprocess_qty; }
            set { this.pickinprocess_qty = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        /// <summary>
        /// SkuDescr is carried next to SkuID, but nothing here keeps the two in step. Changing
        /// SkuID leaves the description as it was.
        /// </summary>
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
        /// Status is a free string, stored and serialized unchanged.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
