using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Opp Order Rule query conditions
    /// </summary>
    [DataContract]
    public class OppOrderRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Opp Order Rule ID
        /// </summary>
        [DataMember]
        public string OppOrderRuleID { get; set; }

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

        /// <summary>
        /// System Created
        /// </summary>
        [DataMember]
        public string SystemCreated { get; set; }
    }
}
