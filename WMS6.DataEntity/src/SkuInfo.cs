/*
 * Holds one SKU master record as a plain data contract: each private field is exposed through a
 * [DataMember] property, so DataContractSerializer serializes the properties under their own
 * names. Besides scalar data such as descriptions, dimensions, prices, quantities, rule IDs and
 * location codes, it carries three lists of related records (AlternateSkuInfos, InvSkuLocInfos,
 * SubstituteSkuInfos) that travel inside the same serialized object. No setter validates or
 * derives anything, so related values such as weights, minimum and maximum quantities, or the
 * various location fields are not kept consistent with each other. Unset members keep their type
 * defaults: null for strings and lists, 0 for numbers, DateTime.MinValue for dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the SKU table: descriptions, measures, prices, rules and default locations, with its alternate and substitute SKUs.
    /// </summary>
    [DataContract]
    public class SkuInfo
    {
        private string abc;
        [DataMember]
        public string Abc
        {
            get { return abc; }
            set { this.abc = value; }
        }

        private string allocate_rule_id;
        [DataMember]
        public string AllocateRuleID
        {
            get { return allocate_rule_id; }
            set { this.allocate_rule_id = value; }
        }

        /// <summary>
        /// The list starts out null, and DataContractSerializer does not run constructors, so it is
        /// still null after deserialization when the message omits it; callers must null-check
        /// before iterating. The setter stores the caller's list reference, so later changes made
        /// through that reference are visible here.
        /// </summary>
        private List<AlternateSkuInfo> alternate_sku_infos;
        [DataMember]
        public List<AlternateSkuInfo> AlternateSkuInfos
        {
            get { return alternate_sku_infos; }
            set { this.alternate_sku_infos = value; }
        }

        /// <summary>
        /// BUdf1 to BUdf10 are ten unconstrained strings. With no Order set, DataContractSerializer
        /// sorts members by name using ordinal comparison, so this group goes out as BUdf1, BUdf10,
        /// BUdf2 to BUdf9, matching the order in which the fields are written here.
        /// </summary>
        private string b_udf1;
        [DataMember]
        public string BUdf1
        {
            get { return b_udf1; }
            set { this.b_udf1 = value; }
        }

        private string b_udf10;
        [DataMember]
        public string BUdf10
        {
            get { return b_udf10; }
            set { this.b_udf10 = value; }
        }

        private string b_udf2;
        [DataMember]
        public string BUdf2
        {
            get { return b_udf2; }
            set { this.b_udf2 = value; }
        }

        private string b_udf3;
        [DataMember]
        public string BUdf3
        {
            get { return b_udf3; }
            set { this.b_udf3 = value; }
        }

        private string b_udf4;
        [DataMember]
        public string BUdf4
        {
            get { return b_udf4; }
            set { this.b_udf4 = value; }
        }

        private string b_udf5;
        [DataMember]
        public string BUdf5
        {
            get { return b_udf5; }
            set { this.b_udf5 = value; }
        }

        private string b_udf6;
        [DataMember]
        public string BUdf6
        {
            get { return b_udf6; }
            set { this.b_udf6 = value; }
        }

        private string b_udf7;
        [DataMember]
        public string BUdf7
        {
            get { return b_udf7; }
            set { this.b_udf7 = value; }
        }

        private string b_udf8;
        [DataMember]
        public string BUdf8
        {
            get { return b_udf8; }
            set { this.b_udf8 = value; }
        }

        private string b_udf9;
        [DataMember]
        public string BUdf9
        {
            get { return b_udf9; }
            set { this.b_udf9 = value; }
        }

        /// <summary>
        /// CalculatePutawayLocation, PutawayLoc and PutawayRuleID are stored side by side as
        /// independent strings; setting one does not clear or update the others.
        /// </summary>
        private string calculate_putaway_location;
        [DataMember]
        public string CalculatePutawayLocation
        {
            get { return calculate_putaway_location; }
            set { this.calculate_putaway_location = value; }
        }

        /// <summary>
        /// CarryCost, CostPrice, NetPrice, SalePrice and StdOrderCost are decimal, which stores
        /// base-10 fractions exactly: 0.1m + 0.2m equals 0.3m, whereas the same sum in float or
        /// double is not exactly 0.3.
        /// </summary>
        private decimal carry_cost;
        [DataMember]
        public decimal CarryCost
        {
            get { return carry_cost; }
            set { this.carry_cost = value; }
        }

        private string carton_group;
        [DataMember]
        public string CartonGroup
        {
            get { return carton_group; }
            set { this.carton_group = value; }
        }

        /// <summary>
        /// The serialized member name is exactly CcDiscrepanCyrule, spelling and casing included,
        /// so any client matching this contract must use that exact name.
        /// </summary>
        private string cc_discrepan_cyrule;
        [DataMember]
        public string CcDiscrepanCyrule
        {
            get { return cc_discrepan_cyrule; }
            set { this.cc_discrepan_cyrule = value; }
        }

        private decimal cost_price;
        [DataMember]
        public decimal CostPrice
        {
            get { return cost_price; }
            set { this.cost_price = value; }
        }

        private string country_of_origin;
        [DataMember]
        public string CountryOfOrigin
        {
            get { return country_of_origin; }
            set { this.country_of_origin = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate, UpdatedDate and LastCycleCount are non-nullable DateTime, so an unset value
        /// is DateTime.MinValue; for example, LastCycleCount.AddDays(-1) on an unset record throws
        /// ArgumentOutOfRangeException instead of returning a date.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// Cube, GrossWgt, Height, Length, NetWgt, TareWgt and Width are single-precision float,
        /// which holds about seven significant digits, while ShipmentContainerInfo uses double for
        /// its measures. Widening is implicit but exposes representation error: 0.1f converted to
        /// double reads as 0.100000001490116.
        /// </summary>
        private float cube;
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private string custom_sku_no;
        [DataMember]
        public string CustomSkuNo
        {
            get { return custom_sku_no; }
            set { this.custom_sku_no = value; }
        }

        /// <summary>
        /// CycleCountFrequency is an int with no range check, so zero or negative values are stored
        /// as given.
        /// </summary>
        private int cycle_count_frequency;
        [DataMember]
        public int CycleCountFrequency
        {
            get { return cycle_count_frequency; }
            set { this.cycle_count_frequency = value; }
        }

        /// <summary>
        /// DaysToExpire, ShelfLife and ShelfLifeOnReceiving are ints with no sign or range check
        /// and no relation enforced between them; an unset value reads as 0.
        /// </summary>
        private int days_to_expire;
        [DataMember]
        public int DaysToExpire
        {
            get { return days_to_expire; }
            set { this.days_to_expire = value; }
        }

        /// <summary>
        /// DefaultInUom and DefaultOutUom are free strings; nothing here ties them to PackID or
        /// RfDefaultPack.
        /// </summary>
        private string default_in_uom;
        [DataMember]
        public string DefaultInUom
        {
            get { return default_in_uom; }
            set { this.default_in_uom = value; }
        }

        private string default_out_uom;
        [DataMember]
        public string DefaultOutUom
        {
            get { return default_out_uom; }
            set { this.default_out_uom = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string descr2;
        [DataMember]
        public string Descr2
        {
            get { return descr2; }
            set { this.descr2 = value; }
        }

        private string freight_class;
        [DataMember]
        public string FreightClass
        {
            get { return freight_class; }
            set { this.freight_class = value; }
        }

        /// <summary>
        /// GrossWgt, NetWgt and TareWgt are set independently; GrossWgt is not computed as NetWgt
        /// plus TareWgt, so the three can disagree.
        /// </summary>
        private float gross_wgt;
        [DataMember]
        public float GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        private string hazmat_code;
        [DataMember]
        public string HazmatCode
        {
            get { return hazmat_code; }
            set { this.hazmat_code = value; }
        }

        private float height;
        [DataMember]
        public float Height
        {
            get { return height; }
            set { this.height = value; }
        }

        /// <summary>
        /// Like the other lists, InvSkuLocInfos is null until assigned, and its element type must
        /// itself be serializable by DataContractSerializer for this object to serialize.
        /// </summary>
        private List<InvSkuLocInfo> inv_sku_loc_infos;
        [DataMember]
        public List<InvSkuLocInfo> InvSkuLocInfos
        {
            get { return inv_sku_loc_infos; }
            set { this.inv_sku_loc_infos = value; }
        }

        /// <summary>
        /// IsActive and IsSalePromption are strings, not bool, so any text or null is accepted;
        /// nothing here restricts them to a fixed set of values.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string is_sale_promption;
        [DataMember]
        public string IsSalePromption
        {
            get { return is_sale_promption; }
            set { this.is_sale_promption = value; }
        }

        private string item_no_id;
        [DataMember]
        public string ItemNoID
        {
            get { return item_no_id; }
            set { this.item_no_id = value; }
        }

        private DateTime last_cycle_count;
        [DataMember]
        public DateTime LastCycleCount
        {
            get { return last_cycle_count; }
            set { this.last_cycle_count = value; }
        }

        private float length;
        [DataMember]
        public float Length
        {
            get { return length; }
            set { this.length = value; }
        }

        private string lot_template_id;
        [DataMember]
        public string LotTemplateID
        {
            get { return lot_template_id; }
            set { this.lot_template_id = value; }
        }

        /// <summary>
        /// MaxQty and MinQty both default to 0 and are not compared, so a record with MinQty
        /// greater than MaxQty is stored without complaint.
        /// </summary>
        private decimal max_qty;
        [DataMember]
        public decimal MaxQty
        {
            get { return max_qty; }
            set { this.max_qty = value; }
        }

        private decimal min_qty;
        [DataMember]
        public decimal MinQty
        {
            get { return min_qty; }
            set { this.min_qty = value; }
        }

        private decimal net_price;
        [DataMember]
        public decimal NetPrice
        {
            get { return net_price; }
            set { this.net_price = value; }
        }

        private float net_wgt;
        [DataMember]
        public float NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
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

        private string preallocate_rule_id;
        [DataMember]
        public string PreallocateRuleID
        {
            get { return preallocate_rule_id; }
            set { this.preallocate_rule_id = value; }
        }

        private string putaway_loc;
        [DataMember]
        public string PutawayLoc
        {
            get { return putaway_loc; }
            set { this.putaway_loc = value; }
        }

        private string putaway_rule_id;
        [DataMember]
        public string PutawayRuleID
        {
            get { return putaway_rule_id; }
            set { this.putaway_rule_id = value; }
        }

        private string qc_loc;
        [DataMember]
        public string QcLoc
        {
            get { return qc_loc; }
            set { this.qc_loc = value; }
        }

        private string qc_loc_out;
        [DataMember]
        public string QcLocOut
        {
            get { return qc_loc_out; }
            set { this.qc_loc_out = value; }
        }

        private string receipt_inspection_loc;
        [DataMember]
        public string ReceiptInspectionLoc
        {
            get { return receipt_inspection_loc; }
            set { this.receipt_inspection_loc = value; }
        }

        private string receipt_validation_id;
        [DataMember]
        public string ReceiptValidationID
        {
            get { return receipt_validation_id; }
            set { this.receipt_validation_id = value; }
        }

        private string receipt_validation_template;
        [DataMember]
        public string ReceiptValidationTemplate
        {
            get { return receipt_validation_template; }
            set { this.receipt_validation_template = value; }
        }

        private string remark1;
        [DataMember]
        public string Remark1
        {
            get { return remark1; }
            set { this.remark1 = value; }
        }

        private string remark2;
        [DataMember]
        public string Remark2
        {
            get { return remark2; }
            set { this.remark2 = value; }
        }

        /// <summary>
        /// ReorderPoint is an int while ReorderQty is decimal; comparing or adding them compiles
        /// because int converts implicitly to decimal, e.g. ReorderPoint + ReorderQty with 5 and
        /// 2.5m gives 7.5m.
        /// </summary>
        private int reorder_point;
        [DataMember]
        public int ReorderPoint
        {
            get { return reorder_point; }
            set { this.reorder_point = value; }
        }

        private decimal reorder_qty;
        [DataMember]
        public decimal ReorderQty
        {
            get { return reorder_qty; }
            set { this.reorder_qty = value; }
        }

        private string returns_loc;
        [DataMember]
        public string ReturnsLoc
        {
            get { return returns_loc; }
            set { this.returns_loc = value; }
        }

        private string rf_default_pack;
        [DataMember]
        public string RfDefaultPack
        {
            get { return rf_default_pack; }
            set { this.rf_default_pack = value; }
        }

        private string rotation_rule_id;
        [DataMember]
        public string RotationRuleID
        {
            get { return rotation_rule_id; }
            set { this.rotation_rule_id = value; }
        }

        private decimal sale_price;
        [DataMember]
        public decimal SalePrice
        {
            get { return sale_price; }
            set { this.sale_price = value; }
        }

        private int shelf_life;
        [DataMember]
        public int ShelfLife
        {
            get { return shelf_life; }
            set { this.shelf_life = value; }
        }

        private string shelf_life_code_type;
        [DataMember]
        public string ShelfLifeCodeType
        {
            get { return shelf_life_code_type; }
            set { this.shelf_life_code_type = value; }
        }

        private string shelf_life_indicator;
        [DataMember]
        public string ShelfLifeIndicator
        {
            get { return shelf_life_indicator; }
            set { this.shelf_life_indicator = value; }
        }

        private int shelf_life_on_receiving;
        [DataMember]
        public int ShelfLifeOnReceiving
        {
            get { return shelf_life_on_receiving; }
            set { this.shelf_life_on_receiving = value; }
        }

        /// <summary>
        /// SkuClassID, SkuColor, SkuGroup, SkuGroup2, SkuSize and SkuStyle are independent free
        /// strings with no validation.
        /// </summary>
        private string sku_class_id;
        [DataMember]
        public string SkuClassID
        {
            get { return sku_class_id; }
            set { this.sku_class_id = value; }
        }

        private string sku_color;
        [DataMember]
        public string SkuColor
        {
            get { return sku_color; }
            set { this.sku_color = value; }
        }

        private string sku_group;
        [DataMember]
        public string SkuGroup
        {
            get { return sku_group; }
            set { this.sku_group = value; }
        }

        private string sku_group2;
        [DataMember]
        public string SkuGroup2
        {
            get { return sku_group2; }
            set { this.sku_group2 = value; }
        }

        /// <summary>
        /// SkuID is stored with no trimming or case folding, so "A1", "a1" and "A1 " are kept as
        /// three different values.
        /// </summary>
        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string sku_size;
        [DataMember]
        public string SkuSize
        {
            get { return sku_size; }
            set { this.sku_size = value; }
        }

        private string sku_style;
        [DataMember]
        public string SkuStyle
        {
            get { return sku_style; }
            set { this.sku_style = value; }
        }

        private decimal std_order_cost;
        [DataMember]
        public decimal StdOrderCost
        {
            get { return std_order_cost; }
            set { this.std_order_cost = value; }
        }

        /// <summary>
        /// SubstituteSkuInfos follows the same rules as AlternateSkuInfos: null by default and
        /// holding the caller's list reference, not a copy.
        /// </summary>
        private List<SubstituteSkuInfo> substitute_sku_infos;
        [DataMember]
        public List<SubstituteSkuInfo> SubstituteSkuInfos
        {
            get { return substitute_sku_infos; }
            set { this.substitute_sku_infos = value; }
        }

        private float tare_wgt;
        [DataMember]
        public float TareWgt
        {
            get { return tare_wgt; }
            set { this.tare_wgt = value; }
        }

        private string tariff_id;
        [DataMember]
        public string TariffID
        {
            get { return tariff_id; }
            set { this.tariff_id = value; }
        }

        private string transport_mode;
        [DataMember]
        public string TransportMode
        {
            get { return transport_mode; }
            set { this.transport_mode = value; }
        }

        /// <summary>
        /// Udf1 to Udf10 are a second set of unconstrained strings, separate from BUdf1 to BUdf10;
        /// ordinal name ordering again places Udf10 right after Udf1.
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

        private float width;
        [DataMember]
        public float Width
        {
            get { return width; }
            set { this.width = value; }
        }

        /// <summary>
        /// ZoneID is a plain string with no link to PutawayLoc, QcLoc or ReturnsLoc; the class does
        /// not check that those locations fall within the zone.
        /// </summary>
        private string zone_id;
        [DataMember]
        public string ZoneID
        {
            get { return zone_id; }
            set { this.zone_id = value; }
        }
    }
}
