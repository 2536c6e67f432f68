/*
 * Holds one billing statement line as a plain data-contract object. Each private field backs a
 * public property, and the [DataMember] attribute sits on the property, so serializers work
 * through the properties while the fields stay off the wire. No member reads another, nothing is
 * validated and nothing is computed. Every value, including amounts and the link to a parent
 * statement, is whatever the caller or deserializer last assigned.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a billing statement.
    /// </summary>
    [DataContract]
    public class StatementDetailInfo
    {
        /// <summary>
        /// Strings default to null, and nothing here trims, checks or defaults them, so an ID that
        /// is never assigned serializes as a null member.
        /// </summary>
        private string billing_credence_id;
        /// <summary>
        /// No Name is given, so the property name is the data member name, and renaming the
        /// property changes the serialized contract that other endpoints read.
        /// </summary>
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
        /// A DateTime that is never set reads as DateTime.MinValue rather than null, so this type
        /// alone cannot tell an unset date from a real one.
        /// </summary>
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

        private string due_from_to;
        [DataMember]
        public string DueFromTo
        {
            get { return due_from_to; }
            set { this.due_from_to = value; }
        }

        /// <summary>
        /// LineID starts at 0 and nothing here assigns or increments it, so any numbering of lines
        /// within a statement must come from the caller.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private int order_line_id;
        [DataMember]
        public int OrderLineID
        {
            get { return order_line_id; }
            set { this.order_line_id = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// Receivable and ReceivedAmount are independent decimals: no outstanding balance is
        /// derived, and nothing stops ReceivedAmount from exceeding Receivable or going negative.
        /// For example, Receivable 100 and ReceivedAmount 40 are simply stored, and a remaining 60
        /// exists only if a caller subtracts.
        /// </summary>
        private decimal receivable;
        [DataMember]
        public decimal Receivable
        {
            get { return receivable; }
            set { this.receivable = value; }
        }

        private decimal received_amount;
        [DataMember]
        public decimal ReceivedAmount
        {
            get { return received_amount; }
            set { this.received_amount = value; }
        }

        /// <summary>
        /// ReceivedQty is likewise not tied to Qty in any way.
        /// </summary>
        private decimal received_qty;
        [DataMember]
        public decimal ReceivedQty
        {
            get { return received_qty; }
            set { this.received_qty = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string source_type;
        [DataMember]
        public string SourceType
        {
            get { return source_type; }
            set { this.source_type = value; }
        }

        /// <summary>
        /// This line matches a StatementInfo only by having the same StatementID value. Adding the
        /// line to that statement's list does not set it.
        /// </summary>
        private string statement_id;
        [DataMember]
        public string StatementID
        {
            get { return statement_id; }
            set { this.statement_id = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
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

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
