/*
 * Carries one order line as a flat serializable record that covers several concerns: quantities by
 * stage (original, open, preallocated, allocated, picked, shipped and others), lot identity and
 * attributes, physical measures, prices and taxes, shipping groups, and ten user-defined text
 * slots. Every property is a direct get/set over a private field, so no value is derived from
 * another and nothing keeps related values consistent. Whoever changes one quantity must update
 * the related ones too. OrderID and LineID carry the line's identity.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of the ORDER_DETAIL table: quantities per status, lot attributes, measures and prices.
    /// </summary>
    [DataContract]
    public class OrderDetailInfo
    {
        /// <summary>
        /// Like every DateTime here, ActualShipDate is non-nullable, so an unshipped line holds
        /// DateTime.MinValue. A not-yet-shipped test must compare against that value, not against
        /// null.
        /// </summary>
        private DateTime actual_ship_date;
        [DataMember]
        public DateTime ActualShipDate
        {
            get { return actual_ship_date; }
            set { this.actual_ship_date = value; }
        }

        /// <summary>
        /// AdjustedQty and the other decimal quantities are stored independently; for example,
        /// OpenQty is not reduced when ShippedQty is raised, and changes only when assigned.
        /// </summary>
        private decimal adjusted_qty;
        [DataMember]
        public decimal AdjustedQty
        {
            get { return adjusted_qty; }
            set { this.adjusted_qty = value; }
        }

        /// <summary>
        /// AllocateRuleID and AllocateStrategyType are plain strings copied with the line; this
        /// class neither looks up nor validates what they name.
        /// </summary>
        private string allocate_rule_id;
        [DataMember]
        public string AllocateRuleID
        {
            get { return allocate_rule_id; }
            set { this.allocate_rule_id = value; }
        }

        private string allocate_strategy_type;
        [DataMember]
        public string AllocateStrategyType
        {
            get { return allocate_strategy_type; }
            set { this.allocate_strategy_type = value; }
        }

        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        /// <summary>
        /// AltSkuID, SkuID and OriginalSku are independent strings, and no link between them is
        /// kept here.
        /// </summary>
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
        }

        /// <summary>
        /// BatchFlag, CartonBreak, QcRequired, QcAutoAdjust, SubFlag and WpReleased are text flags,
        /// not bools. Any string including null is accepted, and the code that reads each one
        /// decides what its values mean.
        /// </summary>
        private string batch_flag;
        [DataMember]
        public string BatchFlag
        {
            get { return batch_flag; }
            set { this.batch_flag = value; }
        }

        private string buyer_po;
        [DataMember]
        public string BuyerPo
        {
            get { return buyer_po; }
            set { this.buyer_po = value; }
        }

        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string carton_break;
        [DataMember]
        public string CartonBreak
        {
            get { return carton_break; }
            set { this.carton_break = value; }
        }

        private string carton_group;
        [DataMember]
        public string CartonGroup
        {
            get { return carton_group; }
            set { this.carton_group = value; }
        }

        /// <summary>
        /// CartonQtyBreak is an int, unlike the decimal quantities. Because int converts to decimal
        /// implicitly, expressions mixing them compile without casts. It is 0 when unset.
        /// </summary>
        private int carton_qty_break;
        [DataMember]
        public int CartonQtyBreak
        {
            get { return carton_qty_break; }
            set { this.carton_qty_break = value; }
        }

        private decimal component_qty;
        [DataMember]
        public decimal ComponentQty
        {
            get { return component_qty; }
            set { this.component_qty = value; }
        }

        private string component_reference;
        [DataMember]
        public string ComponentReference
        {
            get { return component_reference; }
            set { this.component_reference = value; }
        }

        private string consignee_id;
        [DataMember]
        public string ConsigneeID
        {
            get { return consignee_id; }
            set { this.consignee_id = value; }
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

        /// <summary>
        /// Cube, GrossWGT, Height, Length, NetWGT and Width are float, while ProductCube and
        /// ProductWeight are double. Mixing them widens the float and exposes its rounding: 0.1f
        /// becomes about 0.100000001490116 as a double, so equality tests between a float measure
        /// and a double one fail.
        /// </summary>
        private float cube;
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private decimal declaration_qty;
        [DataMember]
        public decimal DeclarationQty
        {
            get { return declaration_qty; }
            set { this.declaration_qty = value; }
        }

        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        private decimal encased_qty;
        [DataMember]
        public decimal EncasedQty
        {
            get { return encased_qty; }
            set { this.encased_qty = value; }
        }

        private DateTime expiry_date;
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { this.expiry_date = value; }
        }

        private string expiry_type;
        [DataMember]
        public string ExpiryType
        {
            get { return expiry_type; }
            set { this.expiry_type = value; }
        }

        /// <summary>
        /// ExtendedPrice, UnitPrice, Tax01 and Tax02 are double, while quantities are decimal. C#
        /// has no implicit conversion between the two, so an expression such as UnitPrice *
        /// ShippedQty does not compile without an explicit cast, e.g. (double)ShippedQty.
        /// </summary>
        private double extended_price;
        [DataMember]
        public double ExtendedPrice
        {
            get { return extended_price; }
            set { this.extended_price = value; }
        }

        /// <summary>
        /// ExternOrderID and ExternLineID are stored as strings alongside OrderID and LineID, and
        /// nothing here keeps the two pairs in step.
        /// </summary>
        private string extern_line_id;
        [DataMember]
        public string ExternLineID
        {
            get { return extern_line_id; }
            set { this.extern_line_id = value; }
        }

        private string extern_order_id;
        [DataMember]
        public string ExternOrderID
        {
            get { return extern_order_id; }
            set { this.extern_order_id = value; }
        }

        private string external_loc_sequence;
        [DataMember]
        public string ExternalLocSequence
        {
            get { return external_loc_sequence; }
            set { this.external_loc_sequence = value; }
        }

        private string external_lot;
        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { this.external_lot = value; }
        }

        private float gross_wgt;
        [DataMember]
        public float GrossWGT
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        private float height;
        [DataMember]
        public float Height
        {
            get { return height; }
            set { this.height = value; }
        }

        private string intransit_id;
        [DataMember]
        public string IntransitID
        {
            get { return intransit_id; }
            set { this.intransit_id = value; }
        }

        /// <summary>
        /// IsSubstitute and OkToSubstitute are ints rather than text flags, so they default to 0
        /// and serialize as numbers.
        /// </summary>
        private int is_substitute;
        [DataMember]
        public int IsSubstitute
        {
            get { return is_substitute; }
            set { this.is_substitute = value; }
        }

        private float length;
        [DataMember]
        public float Length
        {
            get { return length; }
            set { this.length = value; }
        }

        /// <summary>
        /// LineID is an int that defaults to 0, while OriginalLineID is a string, so comparing them
        /// needs a conversion such as LineID.ToString().
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string line_type;
        [DataMember]
        public string LineType
        {
            get { return line_type; }
            set { this.line_type = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        /// <summary>
        /// LotAttr01 through LotAttr10 are free-text slots with no fixed meaning here; they are
        /// separate from Lot and ExternalLot, which are stored as their own strings.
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

        /// <summary>
        /// MinShipperCent is an int that defaults to 0, and the class puts no range on it.
        /// </summary>
        private int min_shipper_cent;
        [DataMember]
        public int MinShipperCent
        {
            get { return min_shipper_cent; }
            set { this.min_shipper_cent = value; }
        }

        private float net_wgt;
        [DataMember]
        public float NetWGT
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private int ok_to_substitute;
        [DataMember]
        public int OkToSubstitute
        {
            get { return ok_to_substitute; }
            set { this.ok_to_substitute = value; }
        }

        private decimal open_qty;
        [DataMember]
        public decimal OpenQty
        {
            get { return open_qty; }
            set { this.open_qty = value; }
        }

        private string opp_request;
        [DataMember]
        public string OppRequest
        {
            get { return opp_request; }
            set { this.opp_request = value; }
        }

        /// <summary>
        /// OrderID and LineID name this line's order and position; this class checks neither of
        /// them for null, zero or duplicates.
        /// </summary>
        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// OrigCaseQty and OrigPalletQty are decimals like the unit quantities, but nothing here
        /// converts between them, so their unit basis depends on whoever fills them.
        /// </summary>
        private decimal orig_case_qty;
        [DataMember]
        public decimal OrigCaseQty
        {
            get { return orig_case_qty; }
            set { this.orig_case_qty = value; }
        }

        private decimal orig_pallet_qty;
        [DataMember]
        public decimal OrigPalletQty
        {
            get { return orig_pallet_qty; }
            set { this.orig_pallet_qty = value; }
        }

        private string original_line_id;
        [DataMember]
        public string OriginalLineID
        {
            get { return original_line_id; }
            set { this.original_line_id = value; }
        }

        private decimal original_qty;
        [DataMember]
        public decimal OriginalQty
        {
            get { return original_qty; }
            set { this.original_qty = value; }
        }

        private string original_sku;
        [DataMember]
        public string OriginalSku
        {
            get { return original_sku; }
            set { this.original_sku = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// PackID and UomID are plain strings, and no quantity is converted between units here, so
        /// each quantity must be read with the unit values stored on the same line.
        /// </summary>
        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        private string pallet_id;
        [DataMember]
        public string PalletID
        {
            get { return pallet_id; }
            set { this.pallet_id = value; }
        }

        private string pick_code;
        [DataMember]
        public string PickCode
        {
            get { return pick_code; }
            set { this.pick_code = value; }
        }

        private decimal picked_qty;
        [DataMember]
        public decimal PickedQty
        {
            get { return picked_qty; }
            set { this.picked_qty = value; }
        }

        private string picking_instructions;
        [DataMember]
        public string PickingInstructions
        {
            get { return picking_instructions; }
            set { this.picking_instructions = value; }
        }

        private string preallocate_rule_id;
        [DataMember]
        public string PreallocateRuleID
        {
            get { return preallocate_rule_id; }
            set { this.preallocate_rule_id = value; }
        }

        /// <summary>
        /// PreallocatedQty, AllocatedQty, PickedQty and ShippedQty have no ordering or ceiling
        /// enforced between them, so a line holding PickedQty larger than AllocatedQty is accepted
        /// here without error.
        /// </summary>
        private decimal preallocated_qty;
        [DataMember]
        public decimal PreallocatedQty
        {
            get { return preallocated_qty; }
            set { this.preallocated_qty = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        private double product_cube;
        [DataMember]
        public double ProductCube
        {
            get { return product_cube; }
            set { this.product_cube = value; }
        }

        private double product_weight;
        [DataMember]
        public double ProductWeight
        {
            get { return product_weight; }
            set { this.product_weight = value; }
        }

        private string qc_auto_adjust;
        [DataMember]
        public string QcAutoAdjust
        {
            get { return qc_auto_adjust; }
            set { this.qc_auto_adjust = value; }
        }

        private string qc_required;
        [DataMember]
        public string QcRequired
        {
            get { return qc_required; }
            set { this.qc_required = value; }
        }

        /// <summary>
        /// QtyIntransit and IntransitID are stored independently, so a non-zero quantity with a
        /// null ID is accepted.
        /// </summary>
        private decimal qty_intransit;
        [DataMember]
        public decimal QtyIntransit
        {
            get { return qty_intransit; }
            set { this.qty_intransit = value; }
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

        private string rotation;
        [DataMember]
        public string Rotation
        {
            get { return rotation; }
            set { this.rotation = value; }
        }

        /// <summary>
        /// ShelfLife is an int that defaults to 0. No date is computed from it, and no relation to
        /// ExpiryDate, ProduceDate or ReceiptDate is enforced.
        /// </summary>
        private int shelf_life;
        [DataMember]
        public int ShelfLife
        {
            get { return shelf_life; }
            set { this.shelf_life = value; }
        }

        /// <summary>
        /// ShipGroup01 to ShipGroup03 are free strings; any grouping of lines by them happens in
        /// the code that reads them.
        /// </summary>
        private string ship_group01;
        [DataMember]
        public string ShipGroup01
        {
            get { return ship_group01; }
            set { this.ship_group01 = value; }
        }

        private string ship_group02;
        [DataMember]
        public string ShipGroup02
        {
            get { return ship_group02; }
            set { this.ship_group02 = value; }
        }

        private string ship_group03;
        [DataMember]
        public string ShipGroup03
        {
            get { return ship_group03; }
            set { this.ship_group03 = value; }
        }

        private decimal shipped_qty;
        [DataMember]
        public decimal ShippedQty
        {
            get { return shipped_qty; }
            set { this.shipped_qty = value; }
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

        private string sku_rotation;
        [DataMember]
        public string SkuRotation
        {
            get { return sku_rotation; }
            set { this.sku_rotation = value; }
        }

        /// <summary>
        /// Status is free text with no transition checks, so any value can replace any other.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string sub_flag;
        [DataMember]
        public string SubFlag
        {
            get { return sub_flag; }
            set { this.sub_flag = value; }
        }

        private string tariff_id;
        [DataMember]
        public string TariffID
        {
            get { return tariff_id; }
            set { this.tariff_id = value; }
        }

        private double tax01;
        [DataMember]
        public double Tax01
        {
            get { return tax01; }
            set { this.tax01 = value; }
        }

        private double tax02;
        [DataMember]
        public double Tax02
        {
            get { return tax02; }
            set { this.tax02 = value; }
        }

        private string transportation_mode;
        [DataMember]
        public string TransportationMode
        {
            get { return transportation_mode; }
            set { this.transportation_mode = value; }
        }

        /// <summary>
        /// The setter stores the caller's array and the getter returns that same array, so changing
        /// its contents through either reference changes what this line holds and later serializes.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
        }

        /// <summary>
        /// Udf1 to Udf10 are free-text slots. With no Order set, the data contract serializer sorts
        /// members alphabetically, so Udf10 comes right after Udf1, as the fields here are listed.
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

        private decimal un_encased_qty;
        [DataMember]
        public decimal UnEncasedQty
        {
            get { return un_encased_qty; }
            set { this.un_encased_qty = value; }
        }

        /// <summary>
        /// UnitPrice is a double, so values like 0.1 are not exact and sums can drift (0.1 + 0.2
        /// gives 0.30000000000000004), unlike the decimal quantities.
        /// </summary>
        private double unit_price;
        [DataMember]
        public double UnitPrice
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

        /// <summary>
        /// UpdateSource, UpdatedBy and UpdatedDate are not filled automatically, so every writer
        /// must set them itself.
        /// </summary>
        private string update_source;
        [DataMember]
        public string UpdateSource
        {
            get { return update_source; }
            set { this.update_source = value; }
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

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        private float width;
        [DataMember]
        public float Width
        {
            get { return width; }
            set { this.width = value; }
        }

        private string work_order_id;
        [DataMember]
        public string WorkOrderID
        {
            get { return work_order_id; }
            set { this.work_order_id = value; }
        }

        private string wp_released;
        [DataMember]
        public string WpReleased
        {
            get { return wp_released; }
            set { this.wp_released = value; }
        }
    }
}
