using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Replenishment query conditions
    /// </summary>
    [DataContract]
    public class ReplenishmentQueryEntity : BaseQuery
    {
        /// <summary>
        /// building condition by conditions key
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Lot
        /// </summary>
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// From Loc
        /// </summary>
        [DataMember]
        public string FromLoc { get; set; }

        /// <summary>
        /// To Loc
        /// </summary>
        [DataMember]
        public string ToLoc { get; set; }
    }
}
