using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Cycle Count Release query conditions
    /// </summary>
    [DataContract]
    public class CycleCountReleaseQueryEntity : BaseQuery
    {
        /// <summary>
        /// Release ID
        /// </summary>
        [DataMember]
        public string ReleaseID { get; set; }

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
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Release Date
        /// </summary>
        [DataMember]
        public string ReleaseDate { get; set; }
    }
}
