using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Putaway Rule query conditions
    /// </summary>
    [DataContract]
    public class PutawayRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Putaway Rule ID
        /// </summary>
        [DataMember]
        public string PutawayRuleID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
