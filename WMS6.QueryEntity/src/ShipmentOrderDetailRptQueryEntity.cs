/*
 * Holds the filter values for a shipment order detail report query, extending BaseQuery. The
 * values fall into three groups: order header fields, detail fields such as SKU, consignee and
 * wave, and lot attributes. Every value, including the start, end, production and expiry dates, is
 * a plain string. Nothing here parses, checks or combines the values. Interpreting them is left to
 * whatever code receives this object.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// DataContractSerializer works on an opt-in basis here, so only properties marked [DataMember]
    /// cross the wire. Its serialized names default to the property names, so renaming a property
    /// or removing its attribute changes the contract both ends must share.
    /// </summary>
    [DataContract]
    public class ShipmentOrderDetailRptQueryEntity : BaseQuery
    {
        #region 列表头
        /// <summary>
        /// 发货单ID
        /// </summary>
        [DataMember]
        public string ORDER_ID { get; set; }
        /// <summary>
        /// 外部发货单ID
        /// </summary>
        [DataMember]
        public string EXTERN_ORDER_ID { get; set; }
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string DESCR { get; set; }
        /// <summary>
        /// 出库类型
        /// </summary>
        [DataMember]
        public string TYPE { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }
        #endregion

        #region 明细
        /// <summary>
        /// 商品种类ID
        /// </summary>
        [DataMember]
        public string SKUCLASS_ID { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        [DataMember]
        public string CONSIGNEE_ID { get; set; }
        /// <summary>
        /// 波次ID
        /// </summary>
        [DataMember]
        public string WAVE_ID { get; set; }     
        #endregion

        #region Lot属性
        /// <summary>
        /// LOT
        /// </summary>
        [DataMember]
        public string LOT_ATTR01 { get; set; }
        /// <summary>
        /// LOT_ATTR02 through LOT_ATTR10 repeat the LOT_ATTR01 pattern as untyped string filters
        /// with no summaries of their own.
        /// </summary>
        [DataMember]
        public string LOT_ATTR02 { get; set; }
        [DataMember]
        public string LOT_ATTR03 { get; set; }
        [DataMember]
        public string LOT_ATTR04 { get; set; }
        [DataMember]
        public string LOT_ATTR05 { get; set; }
        [DataMember]
        public string LOT_ATTR06 { get; set; }
        [DataMember]
        public string LOT_ATTR07 { get; set; }
        [DataMember]
        public string LOT_ATTR08 { get; set; }
        [DataMember]
        public string LOT_ATTR09 { get; set; }
        /// <summary>
        /// LOT_ATTR10 ends the numbered lot attribute series. The production and expiry dates that
        /// follow are also strings, so any date format is up to the callers.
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
        /// 外部Lot
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }
        #endregion
    }
}
