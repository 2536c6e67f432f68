using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Location query conditions
    /// </summary>
    [DataContract]
    public class LocationQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Loc
        /// </summary>
        [DataMember]
        public string Loc { get; set; }

        /// <summary>
        /// Zone ID
        /// </summary>
        [DataMember]
        public string ZoneID { get; set; }
    }
}
