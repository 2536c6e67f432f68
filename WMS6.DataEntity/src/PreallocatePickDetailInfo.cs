/*
 * Describes one preallocated pick of an order line as a data contract. It ties OrderID and
 * OrderLineID to the SKU, lot, pack and unit of measure, and carries rule, run and wave IDs
 * alongside them. Every [DataMember] property is a bare wrapper over its field, so the object
 * holds exactly what was set, with no checks between the quantities. Unlike the POD and purchase
 * order entities here, it has no CreatedDate or UpdatedDate, only the CreatedBy and UpdatedBy
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A preallocated pick of an order line.
    /// </summary>
    [DataContract]
    public class PreallocatePickDetailInfo
    {
        /// <summary>
        /// AllocatedQty, Qty and UomQty are separate decimals that default to 0. None of them is
        /// computed from the others, so the caller must set each one.
        /// </summary>
        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DoCartonize is a string flag rather than a bool, so the class accepts any text. Code
        /// reading it must compare against the exact values its writers use.
        /// </summary>
        private string do_cartonize;
        [DataMember]
        public string DoCartonize
        {
            get { return do_cartonize; }
            set { this.do_cartonize = value; }
        }

        /// <summary>
        /// EffectiveDate reads DateTime.MinValue when it was never set or was absent from an
        /// incoming message.
        /// </summary>
        private DateTime effective_date;
        [DataMember]
        public DateTime EffectiveDate
        {
            get { return effective_date; }
            set { this.effective_date = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// OrderLineID is an int defaulting to 0, while OrderID is a string; together they name the
        /// order line this pick belongs to.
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

        private string pick_method;
        [DataMember]
        public string PickMethod
        {
            get { return pick_method; }
            set { this.pick_method = value; }
        }

        private string preallocate_pick_code;
        [DataMember]
        public string PreallocatePickCode
        {
            get { return preallocate_pick_code; }
            set { this.preallocate_pick_code = value; }
        }

        /// <summary>
        /// The class neither generates nor checks PreallocatePickDetailID; it stays null until a
        /// caller or an incoming message sets it.
        /// </summary>
        private string preallocate_pick_detail_id;
        [DataMember]
        public string PreallocatePickDetailID
        {
            get { return preallocate_pick_detail_id; }
            set { this.preallocate_pick_detail_id = value; }
        }

        private string preallocate_rule_id;
        [DataMember]
        public string PreallocateRuleID
        {
            get { return preallocate_rule_id; }
            set { this.preallocate_rule_id = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string run_id;
        [DataMember]
        public string RunID
        {
            get { return run_id; }
            set { this.run_id = value; }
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

        private string wave_id;
        [DataMember]
        public string WaveID
        {
            get { return wave_id; }
            set { this.wave_id = value; }
        }
    }
}
