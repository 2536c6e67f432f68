/*
 * Carries one pick row of an order line as a DataContract object, holding its location, quantity,
 * identifier and audit values for transfer between tiers. Each value lives in a private field
 * exposed by a [DataMember] property whose getter and setter pass it through unchanged, so the
 * object keeps no invariants. It links to its order only through the OrderID and OrderLineID
 * values. Since no DataMember names or Order are given, DataContractSerializer uses the property
 * names, sorted alphabetically, as the wire contract, so renaming a property changes the contract
 * clients see.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A pick of an X (cross) order line.
    /// </summary>
    [DataContract]
    public class XpickDetailInfo
    {
        /// <summary>
        /// Kept under the spelling Altsku, which is also its serialized member name.
        /// </summary>
        private string altsku;
        [DataMember]
        public string Altsku
        {
            get { return altsku; }
            set { this.altsku = value; }
        }

        private string carton_group;
        [DataMember]
        public string CartonGroup
        {
            get { return carton_group; }
            set { this.carton_group = value; }
        }

        private string carton_type;
        [DataMember]
        public string CartonType
        {
            get { return carton_type; }
            set { this.carton_type = value; }
        }

        private string case_id;
        [DataMember]
        public string CaseID
        {
            get { return case_id; }
            set { this.case_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Held as a string rather than a bool, and this class gives the text no meaning, so
        /// whatever values callers use pass through as they are. The same holds for DoReplenish.
        /// </summary>
        private string do_cartonize;
        [DataMember]
        public string DoCartonize
        {
            get { return do_cartonize; }
            set { this.do_cartonize = value; }
        }

        private string do_replenish;
        [DataMember]
        public string DoReplenish
        {
            get { return do_replenish; }
            set { this.do_replenish = value; }
        }

        private string door;
        [DataMember]
        public string Door
        {
            get { return door; }
            set { this.door = value; }
        }

        private string drop_id;
        [DataMember]
        public string DropID
        {
            get { return drop_id; }
            set { this.drop_id = value; }
        }

        /// <summary>
        /// A value type with no null: when never set it stays default(DateTime), that is
        /// DateTime.MinValue, and is serialized that way.
        /// </summary>
        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        private string load_id;
        [DataMember]
        public string LoadID
        {
            get { return load_id; }
            set { this.load_id = value; }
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
        /// Strings such as LpnID, Loc and ToLoc default to null, not empty, so use
        /// string.IsNullOrEmpty wherever a blank and a missing value must be treated alike.
        /// </summary>
        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        /// <summary>
        /// Decimal defaults to 0 when not set, and nothing here relates MovedQty to Qty or keeps it
        /// within Qty.
        /// </summary>
        private decimal moved_qty;
        [DataMember]
        public decimal MovedQty
        {
            get { return moved_qty; }
            set { this.moved_qty = value; }
        }

        private string optimize_cop;
        [DataMember]
        public string OptimizeCop
        {
            get { return optimize_cop; }
            set { this.optimize_cop = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// Together with OrderID, this is the only link from the pick to an order line, and nothing
        /// here checks that the pair matches a detail row. Defaults to 0 when unset.
        /// </summary>
        private int order_line_id;
        [DataMember]
        public int OrderLineID
        {
            get { return order_line_id; }
            set { this.order_line_id = value; }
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

        private string pick_detail_id;
        [DataMember]
        public string PickDetailID
        {
            get { return pick_detail_id; }
            set { this.pick_detail_id = value; }
        }

        private string pick_header_id;
        [DataMember]
        public string PickHeaderID
        {
            get { return pick_header_id; }
            set { this.pick_header_id = value; }
        }

        private string pick_method;
        [DataMember]
        public string PickMethod
        {
            get { return pick_method; }
            set { this.pick_method = value; }
        }

        /// <summary>
        /// Qty and UomQty are separate decimals, and no conversion between them through UomID
        /// happens in this class, so any relation between them is set by whoever fills the row.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string refid;
        [DataMember]
        public string Refid
        {
            get { return refid; }
            set { this.refid = value; }
        }

        private string replenish_zone;
        [DataMember]
        public string ReplenishZone
        {
            get { return replenish_zone; }
            set { this.replenish_zone = value; }
        }

        private string route;
        [DataMember]
        public string Route
        {
            get { return route; }
            set { this.route = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status is free text here, and no transition or allowed-value check is made on set.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        /// <summary>
        /// An int that defaults to 0 when unset, so an absent stop and stop 0 look the same.
        /// </summary>
        private int stop;
        [DataMember]
        public int Stop
        {
            get { return stop; }
            set { this.stop = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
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

        /// <summary>
        /// Like the other strings it is null until set, and a missing element on deserialization
        /// leaves it null because DataMember IsRequired defaults to false.
        /// </summary>
        private string wave_id;
        [DataMember]
        public string WaveID
        {
            get { return wave_id; }
            set { this.wave_id = value; }
        }
    }
}
