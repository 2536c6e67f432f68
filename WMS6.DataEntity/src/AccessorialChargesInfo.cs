/*
 * Holds one ACCESSORIAL_CHARGES row as a data-contract entity. Each private field, named after its
 * column, backs a public property marked DataMember, so it is serialized under the property name.
 * Accessors store and return values unchanged, with no checks or defaults of their own. Unset
 * value-type members start at zero, or at DateTime.MinValue for the dates, and unset string
 * members start as null.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ACCESSORIAL_CHARGES table.
    /// </summary>
    [DataContract]
    public class AccessorialChargesInfo
    {
        /// <summary>
        /// AccessorialChargesID is a string key that the class neither generates nor checks, so it
        /// stays null until set.
        /// </summary>
        private string accessorial_charges_id;
        [DataMember]
        public string AccessorialChargesID
        {
            get { return accessorial_charges_id; }
            set { this.accessorial_charges_id = value; }
        }

        private string accessorial_type;
        [DataMember]
        public string AccessorialType
        {
            get { return accessorial_type; }
            set { this.accessorial_type = value; }
        }

        /// <summary>
        /// BillingAmount is a decimal, so amounts keep exact decimal digits instead of binary
        /// floating-point rounding.
        /// </summary>
        private decimal billing_amount;
        [DataMember]
        public decimal BillingAmount
        {
            get { return billing_amount; }
            set { this.billing_amount = value; }
        }

        private string billing_object;
        [DataMember]
        public string BillingObject
        {
            get { return billing_object; }
            set { this.billing_object = value; }
        }

        private string billing_object_id;
        [DataMember]
        public string BillingObjectID
        {
            get { return billing_object_id; }
            set { this.billing_object_id = value; }
        }

        /// <summary>
        /// BillingQty is kept apart from Qty, and this class sets no relation between the two.
        /// </summary>
        private decimal billing_qty;
        [DataMember]
        public decimal BillingQty
        {
            get { return billing_qty; }
            set { this.billing_qty = value; }
        }

        private string charge_type;
        [DataMember]
        public string ChargeType
        {
            get { return charge_type; }
            set { this.charge_type = value; }
        }

        private string charge_unit;
        [DataMember]
        public string ChargeUnit
        {
            get { return charge_unit; }
            set { this.charge_unit = value; }
        }

        private string cost_type;
        [DataMember]
        public string CostType
        {
            get { return cost_type; }
            set { this.cost_type = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so a missing date cannot be null and shows as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string due_from_to;
        [DataMember]
        public string DueFromTo
        {
            get { return due_from_to; }
            set { this.due_from_to = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// OrderLineID is an int while OrderID is a string, so an unset line number reads as 0, not
        /// null.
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

        /// <summary>
        /// Qty, like the other decimal amounts, has no range check, so negative values are stored
        /// as given.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string rate_id;
        [DataMember]
        public string RateID
        {
            get { return rate_id; }
            set { this.rate_id = value; }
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
        /// TotalNetVolume and TotalNetWeight are decimals with no unit in the class, so whatever
        /// unit the caller uses is kept as is.
        /// </summary>
        private decimal total_net_volume;
        [DataMember]
        public decimal TotalNetVolume
        {
            get { return total_net_volume; }
            set { this.total_net_volume = value; }
        }

        private decimal total_net_weight;
        [DataMember]
        public decimal TotalNetWeight
        {
            get { return total_net_weight; }
            set { this.total_net_weight = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// No code in this class sets UpdatedDate, so like CreatedDate it reads DateTime.MinValue
        /// until assigned.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// WhID is plain text and the only warehouse key on the row.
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
