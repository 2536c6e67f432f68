using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sku Class query conditions
    /// </summary>
    [DataContract]
    public class SkuClassQueryEntity : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Descr2
        /// </summary>
        [DataMember]
        public string Descr2 { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
