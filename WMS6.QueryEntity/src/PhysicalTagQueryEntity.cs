using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Physical Tag query conditions
    /// </summary>
    [DataContract]
    public class PhysicalTagQueryEntity : BaseQuery
    {
        /// <summary>
        /// Physical Request ID
        /// </summary>
        [DataMember]
        public string PhysicalRequestID { get; set; }

        /// <summary>
        /// Tag No
        /// </summary>
        [DataMember]
        public string TagNo { get; set; }

        /// <summary>
        /// Team No
        /// </summary>
        [DataMember]
        public string TeamNo { get; set; }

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
        /// Loc
        /// </summary>
        [DataMember]
        public string Loc { get; set; }

        /// <summary>
        /// Lot
        /// </summary>
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// Lpn ID
        /// </summary>
        [DataMember]
        public string LpnID { get; set; }

        /// <summary>
        /// Count Qty
        /// </summary>
        [DataMember]
        public string CountQty { get; set; }

        /// <summary>
        /// Task Detail ID
        /// </summary>
        [DataMember]
        public string TaskDetailID { get; set; }
    }
}
