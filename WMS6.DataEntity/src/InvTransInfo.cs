/*
 * Carries one INV_TRANS record as a data contract of private fields behind [DataMember] get/set
 * properties. There is no explicit constructor and no logic. It gathers the transaction identity
 * and kind (TransID, TransType, SourceTransType, TransDate) and the document and receipt lines. It
 * also holds source and target location and LPN, a single lot with its dates and ten string
 * attributes, and quantity, unit-of-measure, weight and price values. Every member is stored
 * exactly as assigned, so keeping Qty, UomQty and UomCalc consistent is left to the caller.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INV_TRANS table.
    /// </summary>
    [DataContract]
    public class InvTransInfo
    {
        /// <summary>
        /// CaseCnt, InnerPack and Pallet are decimal like Qty and UomQty, so fractional counts are
        /// kept exactly.
        /// </summary>
        private decimal case_cnt;
        [DataMember]
        public decimal CaseCnt
        {
            get { return case_cnt; }
            set { this.case_cnt = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private double cube;
        [DataMember]
        public double Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        /// <summary>
        /// DocLineID and ReceiptLineID are int and default to 0. A transaction with no document
        /// line reads the same as one whose line id is 0.
        /// </summary>
        private int doc_line_id;
        [DataMember]
        public int DocLineID
        {
            get { return doc_line_id; }
            set { this.doc_line_id = value; }
        }

        /// <summary>
        /// ExpiryDate, ProduceDate, ReceiptDate and TransDate are non-nullable. Any of them left
        /// unset reads as DateTime.MinValue, not as an absent value.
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
        /// Location and LPN have both a From and a To member, but the lot and SKU are single. One
        /// transaction can therefore record a location or LPN change but not a lot change.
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
        /// GrossWgt, NetWgt, Cube and the other units are double, and repeated sums can drift.
        /// Adding 0.1 ten times gives 0.9999999999999999, while the decimal quantities stay exact.
        /// </summary>
        private double gross_wgt;
        [DataMember]
        public double GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        /// <summary>
        /// HoldCode is a plain string, stored and serialized unchanged, with no link to Status
        /// enforced here.
        /// </summary>
        private string hold_code;
        [DataMember]
        public string HoldCode
        {
            get { return hold_code; }
            set { this.hold_code = value; }
        }

        private decimal inner_pack;
        [DataMember]
        public decimal InnerPack
        {
            get { return inner_pack; }
            set { this.inner_pack = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// The ten lot attributes are plain strings. Dates or numbers placed in them are neither
        /// parsed nor checked here, and this class gives them no fixed meaning.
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

        private double net_wgt;
        [DataMember]
        public double NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private double other_unit1;
        [DataMember]
        public double OtherUnit1
        {
            get { return other_unit1; }
            set { this.other_unit1 = value; }
        }

        private double other_unit2;
        [DataMember]
        public double OtherUnit2
        {
            get { return other_unit2; }
            set { this.other_unit2 = value; }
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

        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        /// <summary>
        /// Qty and UomQty are separate decimals, and neither is computed from the other. Changing
        /// one does not update the other.
        /// </summary>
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

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        private int receipt_line_id;
        [DataMember]
        public int ReceiptLineID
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

        /// <summary>
        /// SourceTransType and TransType are free strings. Nothing restricts them to a set of
        /// values or compares them.
        /// </summary>
        private string source_trans_type;
        [DataMember]
        public string SourceTransType
        {
            get { return source_trans_type; }
            set { this.source_trans_type = value; }
        }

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

        private DateTime trans_date;
        [DataMember]
        public DateTime TransDate
        {
            get { return trans_date; }
            set { this.trans_date = value; }
        }

        private string trans_id;
        [DataMember]
        public string TransID
        {
            get { return trans_id; }
            set { this.trans_id = value; }
        }

        private string trans_type;
        [DataMember]
        public string TransType
        {
            get { return trans_type; }
            set { this.trans_type = value; }
        }

        /// <summary>
        /// float keeps about seven significant digits. For example, 12345.678 is stored as
        /// 12345.677734375, and combining it with decimal quantities needs an explicit cast.
        /// </summary>
        private float unit_price;
        [DataMember]
        public float UnitPrice
        {
            get { return unit_price; }
            set { this.unit_price = value; }
        }

        /// <summary>
        /// UomCalc is int while UomQty is decimal. Assigning a decimal here needs a cast that
        /// truncates, so 3.9m becomes 3.
        /// </summary>
        private int uom_calc;
        [DataMember]
        public int UomCalc
        {
            get { return uom_calc; }
            set { this.uom_calc = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        private decimal uom_qty;
        [DataMember]
        public decimal UomQty
        {
            get { return uom_qty; }
            set { this.uom_qty = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }

        /// <summary>
        /// WhID is a plain string with no default, so it is null until assigned.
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
