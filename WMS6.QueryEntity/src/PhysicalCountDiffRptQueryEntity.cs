using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 盘点差异报告查询实体
    /// </summary>
    [DataContract()]
    public class PhysicalCountDiffRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember()]
        public string OwnerID { get; set; }
        /// <summary>
        /// 商品编号
        /// </summary>
        [DataMember()]
        public string SkuID { get; set; }
        /// <summary>
        /// 商品类别编码
        /// </summary>
        [DataMember()]
        public string SkuClassID { get; set; }
        /// <summary>
        /// 起始库位
        /// </summary>
        [DataMember()]
        public string StartLoc { get; set; }
        /// <summary>
        /// 终止库位
        /// </summary>
        [DataMember()]
        public string EndLoc { get; set; }
        /// <summary>
        /// 是否显示批属性（1：是；0：否）
        /// </summary>
        [DataMember()]
        public string ShowLot { get; set; }

    }

}
