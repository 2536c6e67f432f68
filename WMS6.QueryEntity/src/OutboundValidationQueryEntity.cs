using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Outbound Validation query conditions
    /// </summary>
    [DataContract]
    public class OutboundValidationQueryEntity : BaseQuery
    {
        /// <summary>
        /// Validation ID
        /// </summary>
        [DataMember]
        public string ValidationID { get; set; }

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
