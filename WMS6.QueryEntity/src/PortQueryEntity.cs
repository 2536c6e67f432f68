using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Port query conditions
    /// </summary>
    [DataContract]
    public class PortQueryEntity : BaseQuery
    {
        /// <summary>
        /// Port ID
        /// </summary>
        [DataMember]
        public string PortID { get; set; }

        /// <summary>
        /// Port Name
        /// </summary>
        [DataMember]
        public string PortName { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
