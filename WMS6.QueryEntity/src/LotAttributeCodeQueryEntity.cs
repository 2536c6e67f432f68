using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Lot Attribute Code query conditions
    /// </summary>
    [DataContract]
    public class LotAttributeCodeQueryEntity : BaseQuery
    {
        /// <summary>
        /// Group ID
        /// </summary>
        [DataMember]
        public string GroupID { get; set; }

        /// <summary>
        /// Code ID
        /// </summary>
        [DataMember]
        public string CodeID { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
