using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Location Template query conditions
    /// </summary>
    [DataContract]
    public class LocationTemplateQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Loc Template ID
        /// </summary>
        [DataMember]
        public string LocTemplateID { get; set; }
    }
}
