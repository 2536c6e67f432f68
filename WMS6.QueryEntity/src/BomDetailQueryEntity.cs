using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Bom Detail query conditions
    /// </summary>
    [DataContract]
    public class BomDetailQueryEntity : BaseQuery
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
        /// Component Sku ID
        /// </summary>
        [DataMember]
        public string ComponentSkuID { get; set; }

        /// <summary>
        /// Seq No
        /// </summary>
        [DataMember]
        public string SeqNo { get; set; }

        /// <summary>
        /// Qty
        /// </summary>
        [DataMember]
        public string Qty { get; set; }
    }
}
