using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Physical Request query conditions
    /// </summary>
    [DataContract]
    public class PhysicalRequestQueryEntity : BaseQuery
    {
        /// <summary>
        /// Physical Request ID
        /// </summary>
        [DataMember]
        public string PhysicalRequestID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Owner Id Start
        /// </summary>
        [DataMember]
        public string OwnerIdStart { get; set; }

        /// <summary>
        /// Owner Id End
        /// </summary>
        [DataMember]
        public string OwnerIdEnd { get; set; }

        /// <summary>
        /// Sku Id Start
        /// </summary>
        [DataMember]
        public string SkuIdStart { get; set; }

        /// <summary>
        /// Sku Id End
        /// </summary>
        [DataMember]
        public string SkuIdEnd { get; set; }

        /// <summary>
        /// Loc Start
        /// </summary>
        [DataMember]
        public string LocStart { get; set; }

        /// <summary>
        /// Loc End
        /// </summary>
        [DataMember]
        public string LocEnd { get; set; }

        /// <summary>
        /// Loc Level Start
        /// </summary>
        [DataMember]
        public string LocLevelStart { get; set; }

        /// <summary>
        /// Loc Level End
        /// </summary>
        [DataMember]
        public string LocLevelEnd { get; set; }

        /// <summary>
        /// Zone Id Start
        /// </summary>
        [DataMember]
        public string ZoneIdStart { get; set; }

        /// <summary>
        /// Zone Id End
        /// </summary>
        [DataMember]
        public string ZoneIdEnd { get; set; }

        /// <summary>
        /// Area Id Start
        /// </summary>
        [DataMember]
        public string AreaIdStart { get; set; }

        /// <summary>
        /// Area Id End
        /// </summary>
        [DataMember]
        public string AreaIdEnd { get; set; }
    }
}
