using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Preallocate Rule Detail query conditions
    /// </summary>
    [DataContract]
    public class PreallocateRuleDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Preallocate Rule ID
        /// </summary>
        [DataMember]
        public string PreallocateRuleID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Preallocate Strategy
        /// </summary>
        [DataMember]
        public string PreallocateStrategy { get; set; }

        /// <summary>
        /// Uom ID
        /// </summary>
        [DataMember]
        public string UomID { get; set; }

        /// <summary>
        /// Preallocate Pick Code
        /// </summary>
        [DataMember]
        public string PreallocatePickCode { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
