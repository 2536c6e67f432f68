using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Accessorial query conditions
    /// </summary>
    [DataContract]
    public class AccessorialQueryEntity : BaseQuery
    {
        /// <summary>
        /// Accessorial ID
        /// </summary>
        [DataMember]
        public string AccessorialID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// General Ledger ID
        /// </summary>
        [DataMember]
        public string GeneralLedgerID { get; set; }

        /// <summary>
        /// Billing Service ID
        /// </summary>
        [DataMember]
        public string BillingServiceID { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
