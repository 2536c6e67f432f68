using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Uom query conditions
    /// </summary>
    [DataContract]
    public class UomQueryEntity : BaseQuery
    {
        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// 计量单位ID
        /// </summary>
        [DataMember]
        public string UomID { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        [DataMember]
        public string UomDescr { get; set; }
    }
}
