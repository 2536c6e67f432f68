using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Visual Location query conditions
    /// </summary>
    [DataContract]
    public class VisualLocationQueryEntity
    {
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
        /// Lpn
        /// </summary>
        [DataMember]
        public string Lpn { get; set; }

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
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Zone ID
        /// </summary>
        [DataMember]
        public string ZoneID { get; set; }
    }
}
