using System.Runtime.Serialization;
 
namespace WMS6.QueryEntity
{
    /// <summary>
    /// Search criteria for the stock adjustment report, exchanged through the data contract
    /// serializer. Only members marked DataMember are sent. Their wire names are the property
    /// names, and the contract namespace comes from the CLR namespace, so renaming either breaks
    /// callers built against the old contract. Members are written after the base type's members
    /// and in alphabetical order, so reordering declarations changes nothing on the wire. Dates are
    /// plain strings that this class never parses or checks. A criterion left unset arrives as
    /// null.
    /// </summary>
    [DataContract]
    public class InvAdjustmentRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// 调整单号
        /// </summary>
        [DataMember]
        public string ADJUSTMENT_ID { get; set; }
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }

        /// <summary>
        /// 商品描述
        /// </summary>
        [DataMember]
        public string DESCR { get; set; }

        /// <summary>
        /// 商品分类
        /// </summary>
        [DataMember]
        public string SKUCLASS_ID { get; set; }

        /// <summary>
        /// 调整日期
        /// </summary>
        [DataMember]
        public string ADJUSTMENT_DATE { get; set; }

        /// <summary>
        /// 批次
        /// </summary>
        [DataMember]
        public string LOT { get; set; }

        /// <summary>
        /// 货位
        /// </summary>
        [DataMember]
        public string LOC { get; set; }

        /// <summary>
        /// 调整原因
        /// </summary>
        [DataMember]
        public string REASON_CODE { get; set; }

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
        /// 生产日
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE { get; set; }

        /// <summary>
        /// 有效期
        /// </summary>
        [DataMember]
        public string EXPIRY_DATE { get; set; }

        /// <summary>
        /// 外部批次
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT { get; set; }

    }
}
