using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Rate query conditions
    /// </summary>
    [DataContract]
    public class RateQueryEntity : BaseQuery
    {
        /// <summary>
        /// Rate ID
        /// </summary>
        [DataMember]
        public string RateID { get; set; }

        /// <summary>
        /// Rate Name
        /// </summary>
        [DataMember]
        public string RateName { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
