using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sku query conditions
    /// </summary>
    [DataContract]
    public class SkuQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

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
        /// Pack ID
        /// </summary>
        [DataMember]
        public string PackID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Lot Template ID
        /// </summary>
        [DataMember]
        public string LotTemplateID { get; set; }

        /// <summary>
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }
    }
}
