using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Billing Order query conditions
    /// </summary>
    [DataContract]
    public class BillingOrderQueryEntity : BaseQuery
    {
        /// <summary>
        /// Doc ID
        /// </summary>
        [DataMember]
        public string DocID { get; set; }

        /// <summary>
        /// Doc Type
        /// </summary>
        [DataMember]
        public string DocType { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Is Pallet Input
        /// </summary>
        [DataMember]
        public string IsPalletInput { get; set; }

        /// <summary>
        /// Is Pallet Audit
        /// </summary>
        [DataMember]
        public string IsPalletAudit { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }
    }
}
