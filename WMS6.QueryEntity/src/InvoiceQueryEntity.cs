using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Invoice query conditions
    /// </summary>
    [DataContract]
    public class InvoiceQueryEntity : BaseQuery
    {
        /// <summary>
        /// Invoice ID
        /// </summary>
        [DataMember]
        public string InvoiceID { get; set; }

        /// <summary>
        /// Billing Object
        /// </summary>
        [DataMember]
        public string BillingObject { get; set; }

        /// <summary>
        /// Billing Object ID
        /// </summary>
        [DataMember]
        public string BillingObjectID { get; set; }

        /// <summary>
        /// Due From To
        /// </summary>
        [DataMember]
        public string DueFromTo { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
