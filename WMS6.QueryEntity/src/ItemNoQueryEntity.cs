using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Item No query conditions
    /// </summary>
    [DataContract]
    public class ItemNoQueryEntity : BaseQuery
    {
        /// <summary>
        /// 项号
        /// </summary>
        [DataMember]
        public string ItemNoID { get; set; }

        /// <summary>
        /// 项号描述
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// 启动状态
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
