using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Lot Template query conditions
    /// </summary>
    [DataContract]
    public class LotTemplateQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Lot Template ID
        /// </summary>
        [DataMember]
        public string LotTemplateID { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
