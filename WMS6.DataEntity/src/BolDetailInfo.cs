/*
 * Models one line of a bill of lading as a data contract, sharing the BolID key with BolInfo and
 * numbered by LineID. It records the SKU, pack and quantity, the carrier and driver, the planned
 * and actual equipment, and status and audit data. Every property is a pass-through to a private
 * field. No rule between fields, such as planned against actual equipment, is enforced here;
 * callers that fill or read the object own those rules.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BOL_DETAIL table.
    /// </summary>
    [DataContract]
    public class BolDetailInfo
    {
        /// <summary>
        /// ActualEquipment and ActualEquipmentType sit beside PlanEquipment and PlanEquipmentType.
        /// The class keeps both pairs independently, so setting one never updates the other.
        /// </summary>
        private string actual_equipment;
        [DataMember]
        public string ActualEquipment
        {
            get { return actual_equipment; }
            set { this.actual_equipment = value; }
        }

        private string actual_equipment_type;
        [DataMember]
        public string ActualEquipmentType
        {
            get { return actual_equipment_type; }
            set { this.actual_equipment_type = value; }
        }

        private string bol_id;
        [DataMember]
        public string BolID
        {
            get { return bol_id; }
            set { this.bol_id = value; }
        }

        private string carrier;
        [DataMember]
        public string Carrier
        {
            get { return carrier; }
            set { this.carrier = value; }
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
        /// DeliveryID and DeliveryLineID are strings, while this class's own LineID is an int;
        /// compare delivery line references as text, not numbers.
        /// </summary>
        private string delivery_id;
        [DataMember]
        public string DeliveryID
        {
            get { return delivery_id; }
            set { this.delivery_id = value; }
        }

        private string delivery_line_id;
        [DataMember]
        public string DeliveryLineID
        {
            get { return delivery_line_id; }
            set { this.delivery_line_id = value; }
        }

        private string dispatch_id;
        [DataMember]
        public string DispatchID
        {
            get { return dispatch_id; }
            set { this.dispatch_id = value; }
        }

        private string dispatched_by;
        [DataMember]
        public string DispatchedBy
        {
            get { return dispatched_by; }
            set { this.dispatched_by = value; }
        }

        private string driver;
        [DataMember]
        public string Driver
        {
            get { return driver; }
            set { this.driver = value; }
        }

        /// <summary>
        /// IsActive is a string rather than a bool, so whatever flag text the caller stores is
        /// passed through and serialized unchanged. Comparisons against it must match that exact
        /// text.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LineID defaults to 0 on a new instance, so a line created without setting it cannot be
        /// told apart from another unset line by this field alone.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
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

        private string plan_equipment;
        [DataMember]
        public string PlanEquipment
        {
            get { return plan_equipment; }
            set { this.plan_equipment = value; }
        }

        private string plan_equipment_type;
        [DataMember]
        public string PlanEquipmentType
        {
            get { return plan_equipment_type; }
            set { this.plan_equipment_type = value; }
        }

        /// <summary>
        /// Qty is decimal and a new instance holds 0, which looks the same as an explicitly entered
        /// zero quantity.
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

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string transport_mode;
        [DataMember]
        public string TransportMode
        {
            get { return transport_mode; }
            set { this.transport_mode = value; }
        }

        private string transport_type;
        [DataMember]
        public string TransportType
        {
            get { return transport_type; }
            set { this.transport_type = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// UpdatedDate, like CreatedDate, is a non-nullable DateTime that holds DateTime.MinValue
        /// until set.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
