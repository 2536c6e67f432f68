using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Dispatch query conditions
    /// </summary>
    [DataContract]
    public class DispatchQueryEntity : BaseQuery
    {
        /// <summary>
        /// Dispatch ID
        /// </summary>
        [DataMember]
        public string DispatchID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
