/*
 * Holds one invoice header for a warehouse as a WCF data contract: billing target, status, remark,
 * two submit flags, audit stamps and two child lists. Only properties marked DataMember are
 * serialized, under their own property names, so a rename changes the contract. With no explicit
 * Order, the serializer emits members alphabetically rather than in declaration order. The full
 * constructor fills only the scalar members, leaving both lists null until a caller assigns them.
 * The empty constructor leaves all strings and lists null and every date at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class InvoiceInfo
    {
        public InvoiceInfo()
        { }

        /// <summary>
        /// The two submit flags come last in this argument list although their properties are
        /// declared before Remark, so positional callers must follow this signature rather than the
        /// property layout; no argument is validated.
        /// </summary>
        public InvoiceInfo(int rowid, string wh_id, string wh_name, string invoice_id, DateTime billing_date, string billing_object, string billing_object_id, string due_from_to, string status, string remark, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date, string is_invoice_submit, string is_amount_submit)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.WhName = wh_name;
            this.InvoiceID = invoice_id;
            this.BillingDate = billing_date;
            this.BillingObject = billing_object;
            this.BillingObjectID = billing_object_id;
            this.DueFromTo = due_from_to;
            this.Status = status;
            this.Remark = remark;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            this.IsInvoiceSubmit  = is_invoice_submit;
            this.IsAmountSubmit  = is_amount_submit;
        }

        int rowId;
        [DataMember]
        public int RowID
        {
            get { return rowId; }
            set { rowId = value; }
        }

        string whId;
        [DataMember]
        public string WhID
        {
            get { return whId; }
            set { whId = value; }
        }

        string whName;
        [DataMember]
        public string WhName
        {
            get { return whName; }
            set { whName = value; }
        }

        string invoiceId;
        [DataMember]
        public string InvoiceID
        {
            get { return invoiceId; }
            set { invoiceId = value; }
        }

        DateTime billingDate;
        [DataMember]
        public DateTime BillingDate
        {
            get { return billingDate; }
            set { billingDate = value; }
        }

        string billingObject;
        [DataMember]
        public string BillingObject
        {
            get { return billingObject; }
            set { billingObject = value; }
        }

        string billingObjectId;
        [DataMember]
        public string BillingObjectID
        {
            get { return billingObjectId; }
            set { billingObjectId = value; }
        }

        string dueFromTo;
        [DataMember]
        public string DueFromTo
        {
            get { return dueFromTo; }
            set { dueFromTo = value; }
        }

        string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// The flag is a string, not a bool, so any text, including null or empty, is accepted and
        /// callers must agree on its values.
        /// </summary>
        string isInvoiceSubmit;
        [DataMember]
        public string IsInvoiceSubmit
        {
            get { return isInvoiceSubmit; }
            set { isInvoiceSubmit = value; }
        }

        string isAmountSubmit;
        [DataMember]
        public string IsAmountSubmit
        {
            get { return isAmountSubmit; }
            set { isAmountSubmit = value; }
        }

        string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        /// <summary>
        /// The setter keeps the caller's array reference rather than a copy, so later changes to
        /// that array show through this object.
        /// </summary>
        byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }

        string createdBy;
        [DataMember]
        public string CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; }
        }

        DateTime createdDate;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }

        string updatedBy;
        [DataMember]
        public string UpdatedBy
        {
            get { return updatedBy; }
            set { updatedBy = value; }
        }

        DateTime updatedDate;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updatedDate; }
            set { updatedDate = value; }
        }

        /// <summary>
        /// The list is stored by reference and never created here; reading it before assignment
        /// yields null, even after the full constructor.
        /// </summary>
        List<InvoiceDetailInfo> invoiceDetailListInfo;

        [DataMember]
        public List<InvoiceDetailInfo> InvoiceDetailListInfo
        {
            get { return invoiceDetailListInfo; }
            set { invoiceDetailListInfo = value; }
        }

        /// <summary>
        /// Like the detail list, neither constructor creates or sets this one, so callers must
        /// check for null before adding payments.
        /// </summary>
        List<InvoicePaymentDetailInfo> invoicePaymentDetailListInfo;

        [DataMember]
        public List<InvoicePaymentDetailInfo> InvoicePaymentDetailListInfo
        {
            get { return invoicePaymentDetailListInfo; }
            set { invoicePaymentDetailListInfo = value; }
        }
    }
}
