using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Task Rule query conditions
    /// </summary>
    [DataContract]
    public class TaskRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Task Rule ID
        /// </summary>
        [DataMember]
        public string TaskRuleID { get; set; }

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
