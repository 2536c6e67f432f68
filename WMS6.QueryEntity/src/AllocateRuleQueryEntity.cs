using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Allocate Rule query conditions
    /// </summary>
    [DataContract]
    public class AllocateRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Allocate Rule ID
        /// </summary>
        [DataMember]
        public string AllocateRuleID { get; set; }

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
