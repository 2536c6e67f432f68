/*
 * Bundles the request values into one serializable object whose properties only get and set
 * private fields, so any defaulting, matching or validation is done by the code that reads it. Its
 * lot fields share names and types with LotAttributeInfo, namely ExpiryDate, ExternalLot,
 * LotAttr01 to LotAttr10, OwnerID, ProduceDate, SkuID and VendorID, but it has no Lot,
 * ReceiptDate, Status or audit members.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// What a manual allocation asks for: owner, SKU, pack and UOM, quantity, location, LPN and the lot attributes to match.
    /// </summary>
    [DataContract]
    public class ManualAllocateParams
    {
        /// <summary>
        /// ExpiryDate and ProduceDate are non-nullable, so a request that leaves them unset carries
        /// DateTime.MinValue, which this class cannot tell apart from a deliberately chosen minimum
        /// date.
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

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        /// <summary>
        /// Each LotAttr string defaults to null, and this class treats neither null nor an empty
        /// string specially.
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
        /// Lpn and Loc are independent strings; nothing here checks that the LPN is at that
        /// location.
        /// </summary>
        private string lpn;
        [DataMember]
        public string Lpn
        {
            get { return lpn; }
            set { this.lpn = value; }
        }

        /// <summary>
        /// OwnerID and SkuID are plain strings with no cross-check against each other.
        /// </summary>
        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// PackID and UomID are kept apart from Qty, and Qty is not converted between units here,
        /// so 5 with one UOM and 5 with another are stored identically.
        /// </summary>
        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        /// <summary>
        /// Qty is a decimal that defaults to 0 when unset or absent from incoming data, and
        /// negative values are not rejected.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        /// <summary>
        /// VendorID is the last lot field, and like the rest it is stored without checks.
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
