/*
 * Carries one receipt line between layers as a WCF data contract. Each value lives in a private
 * field and is exposed through a public property marked [DataMember], and DataContractSerializer
 * writes and reads only those properties. The class holds no logic: no setter checks ranges, nulls
 * or how quantities relate to each other, so those rules belong to callers. Quantities use
 * decimal, measures and prices use float, dates use non-nullable DateTime, and ReceiptLot holds a
 * reference to a ReceiptLotInfo object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the RECEIPT_DETAIL table: expected and received quantities, lot attributes, measures and prices.
    /// </summary>
    [DataContract]
    public class ReceiptDetailInfo
    {
        /// <summary>
        /// The backing fields carry no [DataMember], so they never appear on the wire. Renaming a
        /// field such as this one leaves the serialized form unchanged. Renaming a property does
        /// change its element name, because no DataMember here sets Name.
        /// </summary>
        private decimal adjusted_qty;
        /// <summary>
        /// No DataMember gives an Order, so DataContractSerializer writes the members in
        /// alphabetical order of their names and the declaration order in this class has no effect
        /// on the wire. AdjustedQty starts at 0 when it is never set.
        /// </summary>
        [DataMember]
        public decimal AdjustedQty
        {
            get { return adjusted_qty; }
            set { this.adjusted_qty = value; }
        }

        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
        }

        /// <summary>
        /// CaseCnt, InnerPack and Pallet are decimals like the quantity fields, so arithmetic
        /// between a count and a pack size stays exact in base 10: 12 × 0.5m gives 6.0m with no
        /// rounding drift.
        /// </summary>
        private decimal case_cnt;
        [DataMember]
        public decimal CaseCnt
        {
            get { return case_cnt; }
            set { this.case_cnt = value; }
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

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset CreatedDate reads as DateTime.MinValue and never
        /// as null. A caller that needs to mean "no date" has to agree on a sentinel such as
        /// DateTime.MinValue. The same holds for every DateTime property in this class.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string cross_dock_id;
        [DataMember]
        public string CrossDockID
        {
            get { return cross_dock_id; }
            set { this.cross_dock_id = value; }
        }

        /// <summary>
        /// Cube, the weights, the dimensions, the prices and the OtherUnit values are float here
        /// but double in ReceiptDetailLpnInfo. Moving a value from that class into this one needs
        /// an explicit cast and keeps only about seven significant digits, so 1234.56789 comes back
        /// close to 1234.5679.
        /// </summary>
        private float cube;
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        /// <summary>
        /// DeclarationQty, HadReceivedQty, ExpiryDate, ProduceDate, ReceiptDate, ExtendedPrice,
        /// ExternalLot, FromLoc, FromLpnID, the ten LotAttr strings, IsGenPutAway, IsPalletized,
        /// RowID, SkuDescr, StatusD and Ts exist only in this class and not in
        /// ReceiptDetailLpnInfo. Copying a line into that type therefore drops them.
        /// </summary>
        private decimal declaration_qty;
        [DataMember]
        public decimal DeclarationQty
        {
            get { return declaration_qty; }
            set { this.declaration_qty = value; }
        }

        private string disposition_code;
        [DataMember]
        public string DispositionCode
        {
            get { return disposition_code; }
            set { this.disposition_code = value; }
        }

        private string disposition_type;
        [DataMember]
        public string DispositionType
        {
            get { return disposition_type; }
            set { this.disposition_type = value; }
        }

        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        /// <summary>
        /// ExpectedQty, ReceivedQty, RejectedQty, AdjustedQty and the QC quantities are independent
        /// decimals. Nothing here keeps ReceivedQty within ExpectedQty or QcRejectedQty at or below
        /// QcInspectedQty, so a negative or excess value is stored exactly as given.
        /// </summary>
        private decimal expected_qty;
        [DataMember]
        public decimal ExpectedQty
        {
            get { return expected_qty; }
            set { this.expected_qty = value; }
        }

        private DateTime expiry_date;
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { this.expiry_date = value; }
        }

        /// <summary>
        /// ExtendedPrice is stored, not derived: setting UnitPrice or a quantity does not update
        /// it. Because it is a float, a price such as 19.99 is held only approximately, and sums
        /// over many lines can drift by small fractions.
        /// </summary>
        private float extended_price;
        [DataMember]
        public float ExtendedPrice
        {
            get { return extended_price; }
            set { this.extended_price = value; }
        }

        private string extern_line_id;
        [DataMember]
        public string ExternLineID
        {
            get { return extern_line_id; }
            set { this.extern_line_id = value; }
        }

        private string extern_receipt_id;
        [DataMember]
        public string ExternReceiptID
        {
            get { return extern_receipt_id; }
            set { this.extern_receipt_id = value; }
        }

        private string external_lot;
        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { this.external_lot = value; }
        }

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

        private float gross_wgt;
        [DataMember]
        public float GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        /// <summary>
        /// HadReceivedQty and ReceivedQty are separate fields with no link in this class, so
        /// setting one leaves the other unchanged.
        /// </summary>
        private decimal had_received_qty;
        [DataMember]
        public decimal HadReceivedQty
        {
            get { return had_received_qty; }
            set { this.had_received_qty = value; }
        }

        private float height;
        [DataMember]
        public float Height
        {
            get { return height; }
            set { this.height = value; }
        }

        private decimal inner_pack;
        [DataMember]
        public decimal InnerPack
        {
            get { return inner_pack; }
            set { this.inner_pack = value; }
        }

        /// <summary>
        /// IsGenPutAway, IsPalletized, QcRequired and QcAutoAdjust are strings, not bools. The
        /// class does no parsing, so any text, null or empty string is kept as set, and readers
        /// decide which values count as true.
        /// </summary>
        private string is_gen_put_away;
        [DataMember]
        public string IsGenPutAway
        {
            get { return is_gen_put_away; }
            set { this.is_gen_put_away = value; }
        }

        private string is_palletized;
        [DataMember]
        public string IsPalletized
        {
            get { return is_palletized; }
            set { this.is_palletized = value; }
        }

        private float length;
        [DataMember]
        public float Length
        {
            get { return length; }
            set { this.length = value; }
        }

        /// <summary>
        /// The ten LotAttr strings sit flat on the line next to the nested ReceiptLot object. This
        /// class never fills either one from the other, so both can be set and can disagree.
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

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        private string match_lottable;
        [DataMember]
        public string MatchLottable
        {
            get { return match_lottable; }
            set { this.match_lottable = value; }
        }

        private float net_wgt;
        [DataMember]
        public float NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private float other_unit1;
        [DataMember]
        public float OtherUnit1
        {
            get { return other_unit1; }
            set { this.other_unit1 = value; }
        }

        private float other_unit2;
        [DataMember]
        public float OtherUnit2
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

        /// <summary>
        /// Pallet is a decimal count while PalletID is a string identifier. The two are set
        /// independently, and neither is checked against the other.
        /// </summary>
        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        private string pallet_id;
        [DataMember]
        public string PalletID
        {
            get { return pallet_id; }
            set { this.pallet_id = value; }
        }

        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        /// <summary>
        /// PoLineID, ReceiptLineID and RowID are int and default to 0, so a freshly constructed
        /// instance reports line number 0 until a value is assigned.
        /// </summary>
        private int po_line_id;
        [DataMember]
        public int PoLineID
        {
            get { return po_line_id; }
            set { this.po_line_id = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        private string qc_auto_adjust;
        [DataMember]
        public string QcAutoAdjust
        {
            get { return qc_auto_adjust; }
            set { this.qc_auto_adjust = value; }
        }

        private decimal qc_inspected_qty;
        [DataMember]
        public decimal QcInspectedQty
        {
            get { return qc_inspected_qty; }
            set { this.qc_inspected_qty = value; }
        }

        private string qc_rej_reason;
        [DataMember]
        public string QcRejReason
        {
            get { return qc_rej_reason; }
            set { this.qc_rej_reason = value; }
        }

        private decimal qc_rejected_qty;
        [DataMember]
        public decimal QcRejectedQty
        {
            get { return qc_rejected_qty; }
            set { this.qc_rejected_qty = value; }
        }

        private string qc_required;
        [DataMember]
        public string QcRequired
        {
            get { return qc_required; }
            set { this.qc_required = value; }
        }

        private string qc_status;
        [DataMember]
        public string QcStatus
        {
            get { return qc_status; }
            set { this.qc_status = value; }
        }

        private string qc_user;
        [DataMember]
        public string QcUser
        {
            get { return qc_user; }
            set { this.qc_user = value; }
        }

        private string reason_code;
        [DataMember]
        public string ReasonCode
        {
            get { return reason_code; }
            set { this.reason_code = value; }
        }

        /// <summary>
        /// ReceiptDate, ReceivedDate and EffectiveDate are three separate values with no ordering
        /// enforced, so a ReceivedDate earlier than ReceiptDate is stored without complaint.
        /// </summary>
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

        /// <summary>
        /// The setter stores the reference it is given, so the ReceiptLotInfo is shared with the
        /// caller. Later changes to that object show through this property. Null is accepted and is
        /// kept as null.
        /// </summary>
        private ReceiptLotInfo receipt_lot;
        [DataMember]
        public ReceiptLotInfo ReceiptLot
        {
            get { return receipt_lot; }
            set { this.receipt_lot = value; }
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

        private string return_condition;
        [DataMember]
        public string ReturnCondition
        {
            get { return return_condition; }
            set { this.return_condition = value; }
        }

        private string return_reason;
        [DataMember]
        public string ReturnReason
        {
            get { return return_reason; }
            set { this.return_reason = value; }
        }

        private string return_type;
        [DataMember]
        public string ReturnType
        {
            get { return return_type; }
            set { this.return_type = value; }
        }

        private string rma;
        [DataMember]
        public string Rma
        {
            get { return rma; }
            set { this.rma = value; }
        }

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

        /// <summary>
        /// SkuDescr is held next to SkuID as its own string, and changing SkuID does not refresh
        /// it.
        /// </summary>
        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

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

        private string tariff_id;
        [DataMember]
        public string TariffID
        {
            get { return tariff_id; }
            set { this.tariff_id = value; }
        }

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

        /// <summary>
        /// The setter keeps the array reference itself, not a copy. Changing the caller's array
        /// after assignment therefore also changes what this object holds and serializes.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Udf1 through Udf10 are declared in string order, with Udf10 right after Udf1. That
        /// matches the alphabetical member order DataContractSerializer uses on the wire.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        private float unit_price;
        [DataMember]
        public float UnitPrice
        {
            get { return unit_price; }
            set { this.unit_price = value; }
        }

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

        /// <summary>
        /// CreatedBy, CreatedDate, UpdatedBy and UpdatedDate are plain settable values. Nothing
        /// here stamps them when another property changes, so UpdatedDate keeps whatever was last
        /// assigned.
        /// </summary>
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

        private string vendor_name;
        [DataMember]
        public string VendorName
        {
            get { return vendor_name; }
            set { this.vendor_name = value; }
        }

        /// <summary>
        /// WhID, OwnerID, ReceiptID and the other key strings accept null and empty values. The
        /// class neither trims nor validates them, so a blank key reaches callers unchanged.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        /// <summary>
        /// Width, Height and Length are separate floats, and Cube is not computed from them. For a
        /// 2 × 3 × 4 line the class still reports whatever Cube was last set, or 0 if it was never
        /// set.
        /// </summary>
        private float width;
        [DataMember]
        public float Width
        {
            get { return width; }
            set { this.width = value; }
        }
    }
}
