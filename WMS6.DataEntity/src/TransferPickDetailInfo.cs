/*
 * Carries one pick record as a data contract. It holds where stock is picked from and taken to;
 * the SKU, lot, LPN, pack and UOM; several quantities; and references to an order line, wave,
 * load, receipt, carton and route. Each property is a bare get/set over a private field, so this
 * class enforces no quantity, status or location rule. Reference members start as null, decimals
 * and ints start as 0, and EffectiveDate starts as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A pick made for an owner transfer.
    /// </summary>
    [DataContract]
    public class TransferPickDetailInfo
    {
        /// <summary>
        /// AltSkuID and SkuID are stored separately. Setting one never fills the other.
        /// </summary>
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
        }

        private string batch_carton_id;
        [DataMember]
        public string BatchCartonID
        {
            get { return batch_carton_id; }
            set { this.batch_carton_id = value; }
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

        private string company_prefix;
        [DataMember]
        public string CompanyPrefix
        {
            get { return company_prefix; }
            set { this.company_prefix = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CrossDocked, DoCartonize, DoReplenish and IsClosed are strings, not bools. Any text is
        /// accepted, and the meaning of each value is decided by the code that compares it.
        /// </summary>
        private string cross_docked;
        [DataMember]
        public string CrossDocked
        {
            get { return cross_docked; }
            set { this.cross_docked = value; }
        }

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
        /// An unset EffectiveDate is DateTime.MinValue, not null, because DateTime is a value type.
        /// </summary>
        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        /// <summary>
        /// This is a decimal that starts at 0. Nothing here derives it from quantities or the
        /// route.
        /// </summary>
        private decimal freight_charges;
        [DataMember]
        public decimal FreightCharges
        {
            get { return freight_charges; }
            set { this.freight_charges = value; }
        }

        /// <summary>
        /// FromLoc, Loc and ToLoc are three independent strings. None of them is derived from
        /// another, so a pick can carry different values in all three.
        /// </summary>
        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        private string inter_modal_vehicle;
        [DataMember]
        public string InterModalVehicle
        {
            get { return inter_modal_vehicle; }
            set { this.inter_modal_vehicle = value; }
        }

        private string is_closed;
        [DataMember]
        public string IsClosed
        {
            get { return is_closed; }
            set { this.is_closed = value; }
        }

        private string label_type;
        [DataMember]
        public string LabelType
        {
            get { return label_type; }
            set { this.label_type = value; }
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

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        /// <summary>
        /// MovedQty, Qty, QtyRejected and UomQty are stored as given with no relation enforced. For
        /// example, Qty 10 with QtyRejected 2 stays 10 and 2; nothing here computes 8 or caps
        /// MovedQty at Qty.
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
        /// This int has no null state, so an unset OrderLineID reads as 0.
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

        /// <summary>
        /// PickDetailID and PreallocatePickDetailID are separate string keys. Nothing here checks
        /// that either is set or that they refer to each other.
        /// </summary>
        private string pick_detail_id;
        [DataMember]
        public string PickDetailID
        {
            get { return pick_detail_id; }
            set { this.pick_detail_id = value; }
        }

        private string pick_method;
        [DataMember]
        public string PickMethod
        {
            get { return pick_method; }
            set { this.pick_method = value; }
        }

        private string pick_notes;
        [DataMember]
        public string PickNotes
        {
            get { return pick_notes; }
            set { this.pick_notes = value; }
        }

        private string preallocate_pick_detail_id;
        [DataMember]
        public string PreallocatePickDetailID
        {
            get { return preallocate_pick_detail_id; }
            set { this.preallocate_pick_detail_id = value; }
        }

        private string qc_status;
        [DataMember]
        public string QcStatus
        {
            get { return qc_status; }
            set { this.qc_status = value; }
        }

        /// <summary>
        /// Qty is not recalculated when UomQty, UomID or PackID changes. Any conversion between
        /// units is done outside this class.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private decimal qty_rejected;
        [DataMember]
        public decimal QtyRejected
        {
            get { return qty_rejected; }
            set { this.qty_rejected = value; }
        }

        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        private string rejected_reason;
        [DataMember]
        public string RejectedReason
        {
            get { return rejected_reason; }
            set { this.rejected_reason = value; }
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

        /// <summary>
        /// SeqNo and Stop are ints that default to 0, so a record that was never sequenced sorts as
        /// if it were first.
        /// </summary>
        private int seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return seq_no; }
            set { this.seq_no = value; }
        }

        private string serial_reference;
        [DataMember]
        public string SerialReference
        {
            get { return serial_reference; }
            set { this.serial_reference = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string sortation_location;
        [DataMember]
        public string SortationLocation
        {
            get { return sortation_location; }
            set { this.sortation_location = value; }
        }

        private string sortation_station;
        [DataMember]
        public string SortationStation
        {
            get { return sortation_station; }
            set { this.sortation_station = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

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

        private string tracking_id;
        [DataMember]
        public string TrackingID
        {
            get { return tracking_id; }
            set { this.tracking_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        /// <summary>
        /// UomQty is the unit-based quantity, stored independently of Qty. Setting UomQty to 2
        /// leaves Qty at whatever it held.
        /// </summary>
        private decimal uom_qty;
        [DataMember]
        public decimal UomQty
        {
            get { return uom_qty; }
            set { this.uom_qty = value; }
        }

        /// <summary>
        /// UpdateSource is free text that this class never sets itself.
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

        /// <summary>
        /// WaveID, LoadID and OrderID are plain string links with no lookup. A pick can hold any
        /// combination of them, including all null.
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
