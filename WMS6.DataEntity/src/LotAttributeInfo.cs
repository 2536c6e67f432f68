/*
 * Holds one LOT_ATTRIBUTE row: the lot key with its owner, SKU and vendor, three dates, an
 * external lot, and ten free-text attributes LotAttr01 to LotAttr10. Each property reads or writes
 * one private field and nothing else, so the class enforces no rule across members.
 * ManualAllocateParams declares the same ten attribute names with the same types, along with
 * ExternalLot, ExpiryDate, ProduceDate, OwnerID, SkuID and VendorID, so the values line up member
 * for member.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LOT_ATTRIBUTE table.
    /// </summary>
    [DataContract]
    public class LotAttributeInfo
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
        /// ExpiryDate, ProduceDate and ReceiptDate are non-nullable, so an unset date holds
        /// DateTime.MinValue; nothing here checks that ProduceDate comes before ExpiryDate.
        /// </summary>
        private DateTime expiry_date;
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { this.expiry_date = value; }
        }

        /// <summary>
        /// ExternalLot is stored next to Lot, but neither is derived from the other.
        /// </summary>
        private string external_lot;
        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { this.external_lot = value; }
        }

        /// <summary>
        /// Lot is a plain string key; the class neither generates it nor checks it for uniqueness.
        /// </summary>
        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// LotAttr01 to LotAttr10 are untyped strings; this class gives them no meaning or format,
        /// and any of them may be null.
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
        /// OwnerID and SkuID sit alongside Lot but are not checked against it, so the same Lot
        /// string can be paired with any owner and SKU here.
        /// </summary>
        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        /// <summary>
        /// ReceiptDate has no counterpart in ManualAllocateParams, unlike ExpiryDate and
        /// ProduceDate.
        /// </summary>
        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status is kept as given; no property changes it when other members change.
        /// </summary>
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

        /// <summary>
        /// VendorID is a free string like the others, and it is null until set.
        /// </summary>
        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
