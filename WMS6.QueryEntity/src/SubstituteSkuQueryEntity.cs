using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Substitute Sku query conditions
    /// </summary>
    [DataContract]
    public class SubstituteSkuQueryEntity : BaseQuery
    {
        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }
    }
}
