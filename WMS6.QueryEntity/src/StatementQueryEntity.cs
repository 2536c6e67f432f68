using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Statement query conditions
    /// </summary>
    [DataContract]
    public class StatementQueryEntity : BaseQuery
    {
        /// <summary>
        /// Statement ID
        /// </summary>
        [DataMember]
        public string StatementID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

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
    }
}
