using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sys Code query conditions
    /// </summary>
    [DataContract]
    public class SysCodeQueryEntity : BaseQuery
    {
        /// <summary>
        /// SysCodeType
        /// </summary>
        [DataMember]
        public string SysCodeType { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
