using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Wave Flow query conditions
    /// </summary>
    [DataContract]
    public class WaveFlowQueryEntity : BaseQuery
    {
        /// <summary>
        /// 波次流程编号
        /// </summary>
        [DataMember]
        public string WaveFlowID { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
