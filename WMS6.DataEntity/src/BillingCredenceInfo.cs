/*
 * Holds one billing credence row as a data contract of independent properties: the Doc fields, the
 * billed object, charge settings and rate, quantity, weight and volume with their totals, and
 * statement fields. Every property is a direct field wrapper with no logic, so nothing is computed
 * here; BillingAmount, FixedRate and the totals hold only what a caller sets. Unset decimals are
 * 0, strings are null and dates are DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BILLING_CREDENCE table.
    /// </summary>
    [DataContract]
    public class BillingCredenceInfo
    {
        private string accessorial_charges_id;
        [DataMember]
        public string AccessorialChargesID
        {
            get { return accessorial_charges_id; }
            set { this.accessorial_charges_id = value; }
        }

        /// <summary>
        /// BillingAmount is not derived from Quantity, FixedRate or any total in this class; a
        /// caller that changes one of them must update the others itself if they are to agree.
        /// </summary>
        private decimal billing_amount;
        [DataMember]
        public decimal BillingAmount
        {
            get { return billing_amount; }
            set { this.billing_amount = value; }
        }

        private string billing_credence_id;
        [DataMember]
        public string BillingCredenceID
        {
            get { return billing_credence_id; }
            set { this.billing_credence_id = value; }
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

        private string billing_object_name;
        [DataMember]
        public string BillingObjectName
        {
            get { return billing_object_name; }
            set { this.billing_object_name = value; }
        }

        /// <summary>
        /// ChargeMode, ChargeUnit, CostType, CredenceType and RateType are open strings; this class
        /// defines no allowed set for them.
        /// </summary>
        private string charge_mode;
        [DataMember]
        public string ChargeMode
        {
            get { return charge_mode; }
            set { this.charge_mode = value; }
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

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string credence_type;
        [DataMember]
        public string CredenceType
        {
            get { return credence_type; }
            set { this.credence_type = value; }
        }

        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        private int doc_line_id;
        [DataMember]
        public int DocLineID
        {
            get { return doc_line_id; }
            set { this.doc_line_id = value; }
        }

        private string doc_type;
        [DataMember]
        public string DocType
        {
            get { return doc_type; }
            set { this.doc_type = value; }
        }

        private string due_from_to;
        [DataMember]
        public string DueFromTo
        {
            get { return due_from_to; }
            set { this.due_from_to = value; }
        }

        private string external_doc_id;
        [DataMember]
        public string ExternalDocID
        {
            get { return external_doc_id; }
            set { this.external_doc_id = value; }
        }

        /// <summary>
        /// FixedRate is decimal, so a rate such as 0.1 is held exactly, unlike the float weights in
        /// AdjustmentDetailInfo.
        /// </summary>
        private decimal fixed_rate;
        [DataMember]
        public decimal FixedRate
        {
            get { return fixed_rate; }
            set { this.fixed_rate = value; }
        }

        /// <summary>
        /// Weights here are decimal, while AdjustmentDetailInfo keeps GrossWgt and NetWgt as float;
        /// moving a weight between the two types needs an explicit cast and can change trailing
        /// digits.
        /// </summary>
        private decimal gross_weight;
        [DataMember]
        public decimal GrossWeight
        {
            get { return gross_weight; }
            set { this.gross_weight = value; }
        }

        /// <summary>
        /// IsStatement is a text flag accepted as given; StatementID is a separate field, and
        /// neither is cleared or checked when the other changes.
        /// </summary>
        private string is_statement;
        [DataMember]
        public string IsStatement
        {
            get { return is_statement; }
            set { this.is_statement = value; }
        }

        private decimal net_weight;
        [DataMember]
        public decimal NetWeight
        {
            get { return net_weight; }
            set { this.net_weight = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// PrintedDate is a non-nullable DateTime, so a row with no print date set shows
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime printed_date;
        [DataMember]
        public DateTime PrintedDate
        {
            get { return printed_date; }
            set { this.printed_date = value; }
        }

        /// <summary>
        /// Quantity, Volume, GrossWeight and NetWeight are per-row values kept next to separate
        /// Total fields; nothing here multiplies or sums them.
        /// </summary>
        private decimal quantity;
        [DataMember]
        public decimal Quantity
        {
            get { return quantity; }
            set { this.quantity = value; }
        }

        private string rate_type;
        [DataMember]
        public string RateType
        {
            get { return rate_type; }
            set { this.rate_type = value; }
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

        private string statement_id;
        [DataMember]
        public string StatementID
        {
            get { return statement_id; }
            set { this.statement_id = value; }
        }

        /// <summary>
        /// Totals are stored, not computed. For example, Quantity 3 and GrossWeight 2 leave
        /// TotalGrossWeight at 0 until a caller sets it to 6 or any other value.
        /// </summary>
        private decimal total_gross_weight;
        [DataMember]
        public decimal TotalGrossWeight
        {
            get { return total_gross_weight; }
            set { this.total_gross_weight = value; }
        }

        private decimal total_net_weight;
        [DataMember]
        public decimal TotalNetWeight
        {
            get { return total_net_weight; }
            set { this.total_net_weight = value; }
        }

        private decimal total_volume;
        [DataMember]
        public decimal TotalVolume
        {
            get { return total_volume; }
            set { this.total_volume = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// UpdatedDate keeps its last assigned value; no member refreshes it.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// Volume is decimal, with no unit or range fixed by this class.
        /// </summary>
        private decimal volume;
        [DataMember]
        public decimal Volume
        {
            get { return volume; }
            set { this.volume = value; }
        }

        /// <summary>
        /// WhID is a plain string, not checked against OwnerID or any other field.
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
