/*
 * Carries one pick record: the order and order line it serves, the SKU and alternate SKU, the
 * stock it comes from (owner, lot, location, LPN, pack, unit), where it goes (to location, drop
 * and case), the wave, the pick method and the QC status. It also holds a preallocation pick ID, a
 * closed flag, an update source, freight charges, an effective date and audit stamps. Each
 * property stores and returns its backing field, so quantities are not cross-checked: Qty, UomQty,
 * MovedQty and LoadQty are four independent decimals, each 0 until set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the PICK_DETAIL table: one pick of an order line from a lot, location and LPN.
    /// </summary>
    [DataContract]
    public class PickDetailInfo
    {
        /// <summary>
        /// AltSkuID is kept apart from SkuID, and neither value is checked against the other.
        /// </summary>
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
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

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// DropID, CaseID and ToLoc are separate strings that are null until set, and none of them
        /// is derived from the others.
        /// </summary>
        private string drop_id;
        [DataMember]
        public string DropID
        {
            get { return drop_id; }
            set { this.drop_id = value; }
        }

        /// <summary>
        /// EffectiveDate is non-nullable, so an unset value serializes as DateTime.MinValue.
        /// </summary>
        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        /// <summary>
        /// FreightCharges is a bare decimal that defaults to 0, and no currency is held with it.
        /// </summary>
        private decimal freight_charges;
        [DataMember]
        public decimal FreightCharges
        {
            get { return freight_charges; }
            set { this.freight_charges = value; }
        }

        /// <summary>
        /// IsClosed is a flag stored as a string, so the values that mean closed are not fixed
        /// here.
        /// </summary>
        private string is_closed;
        [DataMember]
        public string IsClosed
        {
            get { return is_closed; }
            set { this.is_closed = value; }
        }

        /// <summary>
        /// MovedQty and LoadQty are not bounded by Qty: with Qty 5, a MovedQty of 7 is stored as
        /// given.
        /// </summary>
        private decimal load_qty;
        [DataMember]
        public decimal LoadQty
        {
            get { return load_qty; }
            set { this.load_qty = value; }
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

        private decimal moved_qty;
        [DataMember]
        public decimal MovedQty
        {
            get { return moved_qty; }
            set { this.moved_qty = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// OrderLineID defaults to 0, so a pick with no line assigned cannot be told apart from one
        /// on a line numbered 0.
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
        /// PickDetailID is not generated here and stays null until a caller assigns it.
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

        /// <summary>
        /// PreallocatePickDetailID refers to another pick only by ID, not by object, so following
        /// the link takes a separate lookup.
        /// </summary>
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
        /// Qty and UomQty are stored independently, and no conversion through UomID or PackID
        /// happens here, so changing one leaves the other as it was.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// SeqNo is an int that defaults to 0 and is not checked for uniqueness.
        /// </summary>
        private int seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return seq_no; }
            set { this.seq_no = value; }
        }

        /// <summary>
        /// SkuDescr is stored text, not a value looked up from SkuID.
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
        /// Status and QcStatus are unchecked strings with no allowed values defined in this class.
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

        /// <summary>
        /// UpdateSource is free text kept alongside UpdatedBy, and neither is filled in
        /// automatically.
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

        /// <summary>
        /// WaveID stays null for a pick that was never assigned to a wave.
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
