/*
 * Carries a statement header and its lines as one data-contract object, with each property's
 * [DataMember] attribute putting it in the serialized form. The lines sit in StatementDetailInfos.
 * The header keeps its own copies of fields that also appear on each line, such as BillingObject,
 * DueFromTo and StatementID, and nothing keeps the two in step. The amount fields are stored
 * values, not sums of the lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the STATEMENT table with its lines.
    /// </summary>
    [DataContract]
    public class StatementInfo
    {
        private string accessorial;
        [DataMember]
        public string Accessorial
        {
            get { return accessorial; }
            set { this.accessorial = value; }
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

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string due_from_to;
        [DataMember]
        public string DueFromTo
        {
            get { return due_from_to; }
            set { this.due_from_to = value; }
        }

        /// <summary>
        /// EndTime has no paired start field and no check, and an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime end_time;
        [DataMember]
        public DateTime EndTime
        {
            get { return end_time; }
            set { this.end_time = value; }
        }

        private string in_bound;
        [DataMember]
        public string InBound
        {
            get { return in_bound; }
            set { this.in_bound = value; }
        }

        private string inventory;
        [DataMember]
        public string Inventory
        {
            get { return inventory; }
            set { this.inventory = value; }
        }

        /// <summary>
        /// InvoiceAmount, PayAmount and TotalAmount do not update when lines are added or changed.
        /// A statement whose lines total 150 still reports whatever TotalAmount was last assigned,
        /// which is 0 by default.
        /// </summary>
        private decimal invoice_amount;
        [DataMember]
        public decimal InvoiceAmount
        {
            get { return invoice_amount; }
            set { this.invoice_amount = value; }
        }

        private string out_bound;
        [DataMember]
        public string OutBound
        {
            get { return out_bound; }
            set { this.out_bound = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private decimal pay_amount;
        [DataMember]
        public decimal PayAmount
        {
            get { return pay_amount; }
            set { this.pay_amount = value; }
        }

        /// <summary>
        /// PaymentDate is a non-nullable DateTime, so a statement with no payment recorded still
        /// carries a date value, DateTime.MinValue unless it is set.
        /// </summary>
        private DateTime payment_date;
        [DataMember]
        public DateTime PaymentDate
        {
            get { return payment_date; }
            set { this.payment_date = value; }
        }

        /// <summary>
        /// This list is null until assigned, and data-contract deserialization runs no constructors
        /// or field initializers. Code reading StatementDetailInfos must therefore handle null as
        /// well as an empty list.
        /// </summary>
        private List<StatementDetailInfo> statement_detail_infos;
        [DataMember]
        public List<StatementDetailInfo> StatementDetailInfos
        {
            get { return statement_detail_infos; }
            set { this.statement_detail_infos = value; }
        }

        private string statement_id;
        [DataMember]
        public string StatementID
        {
            get { return statement_id; }
            set { this.statement_id = value; }
        }

        /// <summary>
        /// Status is a free string, and no values are checked here.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private decimal total_amount;
        [DataMember]
        public decimal TotalAmount
        {
            get { return total_amount; }
            set { this.total_amount = value; }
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
    }
}
