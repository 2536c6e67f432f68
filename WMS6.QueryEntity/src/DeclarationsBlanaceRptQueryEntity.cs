using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Declarations Blanace Rpt query conditions
    /// </summary>
    [DataContract]
    public class DeclarationsBlanaceRptQueryEntity : BaseQuery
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
        /// Item No ID
        /// </summary>
        [DataMember]
        public string ItemNoID { get; set; }
    }
}
