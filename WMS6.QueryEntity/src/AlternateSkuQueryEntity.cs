using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Alternate Sku query conditions
    /// </summary>
    [DataContract]
    public class AlternateSkuQueryEntity : BaseQuery
    {
        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Alt Sku ID
        /// </summary>
        [DataMember]
        public string AltSkuID { get; set; }

        /// <summary>
        /// Vendor ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }
    }
}
