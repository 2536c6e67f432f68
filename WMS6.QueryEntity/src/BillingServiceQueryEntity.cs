using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Billing Service query conditions
    /// </summary>
    [DataContract]
    public class BillingServiceQueryEntity : BaseQuery
    {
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
