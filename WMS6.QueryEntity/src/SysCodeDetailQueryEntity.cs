using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sys Code Detail query conditions
    /// </summary>
    [DataContract]
    public class SysCodeDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
