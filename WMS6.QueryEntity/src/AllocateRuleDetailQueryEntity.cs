using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Allocate Rule Detail query conditions
    /// </summary>
    [DataContract]
    public class AllocateRuleDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Allocate Rule ID
        /// </summary>
        [DataMember]
        public string AllocateRuleID { get; set; }
    }
}
