/*
 * Holds one invoice detail line as a value bag that DataContractSerializer can carry. Each member
 * is a private field behind a public property whose getter and setter pass the value through
 * unchanged, with no checks. The [DataMember] attributes sit on the properties, not the fields, so
 * the serialized names are InvoiceAmount, InvoiceID and so on rather than the snake_case field
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INVOICE_DETAIL table.
    /// </summary>
    [DataContract]
    public class InvoiceDetailInfo
    {
        /// <summary>
        /// Decimal, so an amount such as 10.10 is stored exactly; if the member is absent from
        /// incoming data the field stays 0, because DataMember does not require it by default.
        /// </summary>
        private decimal invoice_amount;
        [DataMember]
        public decimal InvoiceAmount
        {
            get { return invoice_amount; }
            set { this.invoice_amount = value; }
        }

        private string invoice_id;
        [DataMember]
        public string InvoiceID
        {
            get { return invoice_id; }
            set { this.invoice_id = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private decimal pay_amount;
        [DataMember]
        public decimal PayAmount
        {
            get { return pay_amount; }
            set { this.pay_amount = value; }
        }

        private string statement_id;
        [DataMember]
        public string StatementID
        {
            get { return statement_id; }
            set { this.statement_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }
    }
}
