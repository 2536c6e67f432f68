using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 效期报表查询实体
    /// </summary>
    [DataContract]
    public class ShelflifeRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; } 
        /// <summary>
        /// 产品类型
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; } 
        /// <summary>
        /// 商品代码
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; } 
        /// <summary>
        /// 商品描述
        /// </summary>
        [DataMember]
        public string DESCR { get; set; } 
        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; } 
        /// <summary>
        /// 保质期（天）
        /// </summary>
        [DataMember]
        public string EXPECT_EXPIRY_DAYS { get; set; }

        /// <summary>
        /// 批次属性1
        /// </summary>
        [DataMember]
        public string LOT_ATTR01 { get; set; } 
        /// <summary>
        /// 批次属性2
        /// </summary>
        [DataMember]
        public string LOT_ATTR02 { get; set; } 
        /// <summary>
        /// 批次属性3
        /// </summary>
        [DataMember]
        public string LOT_ATTR03 { get; set; } 
        /// <summary>
        /// 批次属性4
        /// </summary>
        [DataMember]
        public string LOT_ATTR04 { get; set; } 
        /// <summary>
        /// 批次属性5
        /// </summary>
        [DataMember]
        public string LOT_ATTR05 { get; set; } 
        /// <summary>
        /// 批次属性6
        /// </summary>
        [DataMember]
        public string LOT_ATTR06 { get; set; } 
        /// <summary>
        /// 批次属性7
        /// </summary>
        [DataMember]
        public string LOT_ATTR07 { get; set; } 
        /// <summary>
        /// 批次属性8
        /// </summary>
        [DataMember]
        public string LOT_ATTR08 { get; set; } 
        /// <summary>
        /// 批次属性9
        /// </summary>
        [DataMember]
        public string LOT_ATTR09 { get; set; } 
        /// <summary>
        /// 批次属性10
        /// </summary>
        [DataMember]
        public string LOT_ATTR10 { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE { get; set; } 
        /// <summary>
        /// 失效日期
        /// </summary>
        [DataMember]
        public string EXPIRY_DATE { get; set; } 

        /// <summary>
        /// 批次源单号
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT { get; set; }
    }


    /// <summary>
    /// 操作员工作量报表查询实体
    /// </summary>
    [DataContract]
    public class OperatorWorkRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// 操作员ID
        /// </summary>
        [DataMember]
        public string Operator_ID { get; set; } 
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; } 
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }
    }
}
