using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Preallocate Rule query conditions
    /// </summary>
    [DataContract]
    public class PreallocateRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Preallocate Rule ID
        /// </summary>
        [DataMember]
        public string PreallocateRuleID { get; set; }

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
