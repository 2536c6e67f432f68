/*
 * Describes one line of a stock movement as a serializable record: the source and target, each as
 * a location plus an LPN; the quantities; and the lot identity carried with the line. All members
 * are plain get/set wrappers with no checks, so the code that fills and reads the record must keep
 * the from and to sides and the quantities consistent. Instances are held in
 * MovementInfo.MovementDetailInfos and carry MovementID and LineID to identify themselves.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a movement: from and to location and LPN, quantities and the lot attributes.
    /// </summary>
    [DataContract]
    public class MovementDetailInfo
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
        /// ExpiryDate, ProduceDate and ReceiptDate are non-nullable DateTime values, so a line with
        /// no known date carries DateTime.MinValue, and readers must test for that value rather
        /// than for null.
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
        /// FromLoc/FromLpnID and ToLoc/ToLpnID are independent strings; nothing here requires the
        /// two sides to differ or to be non-null.
        /// </summary>
        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        private string from_lpn_id;
        [DataMember]
        public string FromLpnID
        {
            get { return from_lpn_id; }
            set { this.from_lpn_id = value; }
        }

        /// <summary>
        /// FromQty and Qty are separate decimals with no relation enforced between them. Because
        /// they are decimal, adding 0.1 ten times gives exactly 1.0, so sums over lines do not
        /// drift as they would in float or double.
        /// </summary>
        private decimal from_qty;
        [DataMember]
        public decimal FromQty
        {
            get { return from_qty; }
            set { this.from_qty = value; }
        }

        /// <summary>
        /// LineID defaults to 0 when unset, so a line that was never numbered looks the same here
        /// as a line numbered 0.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// LotAttr01 through LotAttr10 are ten free-text slots. This class gives them no fixed
        /// meaning, and the caller decides which ones are filled.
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
        /// MovementID repeats the header key, so a line still names its movement when it is handled
        /// apart from MovementInfo; nothing here checks that it matches the parent.
        /// </summary>
        private string movement_id;
        [DataMember]
        public string MovementID
        {
            get { return movement_id; }
            set { this.movement_id = value; }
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

        private string reason_code;
        [DataMember]
        public string ReasonCode
        {
            get { return reason_code; }
            set { this.reason_code = value; }
        }

        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status and ReasonCode are free strings; the class checks no allowed values and no
        /// transitions.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lpn_id;
        [DataMember]
        public string ToLpnID
        {
            get { return to_lpn_id; }
            set { this.to_lpn_id = value; }
        }

        /// <summary>
        /// UomID and PackID are plain strings, and no quantity is converted between units here, so
        /// Qty has to be read together with the unit stored on the same line.
        /// </summary>
        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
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

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
