using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Contract query conditions
    /// </summary>
    [DataContract]
    public class ContractQueryEntity : BaseQuery
    {
        /// <summary>
        /// Contract ID
        /// </summary>
        [DataMember]
        public string ContractID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Contract Type
        /// </summary>
        [DataMember]
        public string ContractType { get; set; }

        /// <summary>
        /// Start Time
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }

        /// <summary>
        /// End Time
        /// </summary>
        [DataMember]
        public string EndTime { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Is Audit
        /// </summary>
        [DataMember]
        public string IsAudit { get; set; }
    }
}
