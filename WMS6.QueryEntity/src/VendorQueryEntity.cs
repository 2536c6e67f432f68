using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Vendor query conditions
    /// </summary>
    [DataContract]
    public class VendorQueryEntity : BaseQuery
    {
        /// <summary>
        /// Vendor ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }

        /// <summary>
        /// Company
        /// </summary>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
