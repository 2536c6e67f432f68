using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Invoice Rpt query conditions
    /// </summary>
    [DataContract]
    public class InvoiceRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// INVOICE ID
        /// </summary>
        [DataMember]
        public string INVOICE_ID { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// INVOICE STATUS
        /// </summary>
        [DataMember]
        public string INVOICE_STATUS { get; set; }

        /// <summary>
        /// STATEMENT ID
        /// </summary>
        [DataMember]
        public string STATEMENT_ID { get; set; }

        /// <summary>
        /// INVOICE SUBMIT
        /// </summary>
        [DataMember]
        public string INVOICE_SUBMIT { get; set; }

        /// <summary>
        /// PAY SUBMIT
        /// </summary>
        [DataMember]
        public string PAY_SUBMIT { get; set; }

        /// <summary>
        /// Start Date Time
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }

        /// <summary>
        /// End Date Time
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }

        /// <summary>
        /// DUE FROM TO
        /// </summary>
        [DataMember]
        public string DUE_FROM_TO { get; set; }

        /// <summary>
        /// BILLING OBJECT
        /// </summary>
        [DataMember]
        public string BILLING_OBJECT { get; set; }

        /// <summary>
        /// BILLING OBJECT ID
        /// </summary>
        [DataMember]
        public string BILLING_OBJECT_ID { get; set; }

        /// <summary>
        /// BILLING INVOICE SETTING
        /// </summary>
        [DataMember]
        public string BILLING_INVOICE_SETTING { get; set; }
    }
}
