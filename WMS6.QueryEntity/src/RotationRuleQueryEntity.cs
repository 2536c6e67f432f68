using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Rotation Rule query conditions
    /// </summary>
    [DataContract]
    public class RotationRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Rotation Rule ID
        /// </summary>
        [DataMember]
        public string RotationRuleID { get; set; }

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
