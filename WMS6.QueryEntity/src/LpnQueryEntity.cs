using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Lpn query conditions
    /// </summary>
    [DataContract]
    public class LpnQueryEntity : BaseQuery
    {
        /// <summary>
        /// Lpn ID
        /// </summary>
        [DataMember]
        public string LpnID { get; set; }

        /// <summary>
        /// Pack ID
        /// </summary>
        [DataMember]
        public string PackID { get; set; }

        /// <summary>
        /// Doc ID
        /// </summary>
        [DataMember]
        public string DocID { get; set; }

        /// <summary>
        /// Doc Type
        /// </summary>
        [DataMember]
        public string DocType { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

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
        /// History
        /// </summary>
        [DataMember]
        public string History { get; set; }

        /// <summary>
        /// Extern ID
        /// </summary>
        [DataMember]
        public string ExternID { get; set; }
    }
}
