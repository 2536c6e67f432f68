using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Bom query conditions
    /// </summary>
    [DataContract]
    public class BomQueryEntity : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
