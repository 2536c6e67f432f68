using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// No DataMember sets a Name, so each property name is its wire name, and renaming one breaks
    /// clients built against the old contract.
    /// </summary>
    [DataContract]
    public class ReplenishmentGenParamsEntity : BaseQuery
    {
        /// <summary>
        /// 货主起始范围
        /// </summary>
        [DataMember]
        public string StartOwnerID { get; set; }

        /// <summary>
        /// 货主结束范围
        /// </summary>
        [DataMember]
        public string EndOwnerID { get; set; }

        /// <summary>
        /// 商品起始范围
        /// </summary>
        [DataMember]
        public string StartSkuID { get; set; }

        /// <summary>
        /// 商品结束范围
        /// </summary>
        [DataMember]
        public string EndSkuID { get; set; }

        /// <summary>
        /// 起始库区
        /// </summary>
        [DataMember]
        public string StartZoneID { get; set; }

        /// <summary>
        /// 结束库区
        /// </summary>
        [DataMember]
        public string EndZoneID { get; set; }

        /// <summary>
        /// 起始补货优先级
        /// </summary>
        [DataMember]
        public string StartPriority { get; set; }

        /// <summary>
        /// 结束补货优先级
        /// </summary>
        [DataMember]
        public string EndPriority { get; set; }

        /// <summary>
        /// 补货UOM范围
        /// </summary>
        [DataMember]
        public string ReplenishmentUom { get; set; }

        /// <summary>
        /// 补货任务批次号
        /// </summary>
        [DataMember]
        public string ReplenishmentTaskNumber { get; set; }
    }
}
