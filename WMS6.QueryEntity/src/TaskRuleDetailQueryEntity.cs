using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Task Rule Detail query conditions
    /// </summary>
    [DataContract]
    public class TaskRuleDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Task Rule ID
        /// </summary>
        [DataMember]
        public string TaskRuleID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }
    }
}
