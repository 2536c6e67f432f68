using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Billing Entity query conditions
    /// </summary>
    [DataContract]
    public class BillingEntityQueryEntity : BaseQuery
    {
        /// <summary>
        /// check value .
        /// </summary>
        [DataMember]
        public string BillingEntityID { get; set; }

        /// <summary>
        /// Company
        /// </summary>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
