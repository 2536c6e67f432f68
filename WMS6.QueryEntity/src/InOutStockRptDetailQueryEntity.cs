using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Search criteria for the inbound and outbound stock movement detail report, exchanged through
    /// the data contract serializer. The period is carried as the STARTDATETIME and ENDDATETIME
    /// strings, so this class neither parses them nor checks that the start comes before the end.
    /// Receipt and supplier criteria sit beside order and customer ones, with separate import and
    /// export declaration numbers. Many names match the adjustment criteria, but the item
    /// description is SKU_DESCR here and DESCR there, so code copying one into the other must map
    /// that field by hand. Wire names come from property names, so renaming breaks existing
    /// callers. The base type must also be a data contract or serializable.
    /// </summary>
    [DataContract]
    public class InOutStockRptDetailQueryEntity:BaseQuery
    {
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }
        /// <summary>
        /// SKU_ID
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }

        
        /// <summary>
        /// 商品分类
        /// </summary>
        [DataMember]
        public string SKUCLASS_ID { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public string STARTDATETIME { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public string ENDDATETIME { get; set; }

        /// <summary>
        /// 批次属性01
        /// </summary>
        [DataMember]
        public string LOT_ATTR01 { get; set; }

        /// <summary>
        /// 批次属性02
        /// </summary>
        [DataMember]
        public string LOT_ATTR02 { get; set; }

        /// <summary>
        /// 批次属性03
        /// </summary>
        [DataMember]
        public string LOT_ATTR03 { get; set; }

        /// <summary>
        /// 批次属性04
        /// </summary>
        [DataMember]
        public string LOT_ATTR04 { get; set; }

        /// <summary>
        /// 批次属性05
        /// </summary>
        [DataMember]
        public string LOT_ATTR05 { get; set; }

        /// <summary>
        /// 批次属性06
        /// </summary>
        [DataMember]
        public string LOT_ATTR06 { get; set; }

        /// <summary>
        /// 批次属性07
        /// </summary>
        [DataMember]
        public string LOT_ATTR07 { get; set; }

        /// <summary>
        /// 批次属性08
        /// </summary>
        [DataMember]
        public string LOT_ATTR08 { get; set; }

        /// <summary>
        /// 批次属性09
        /// </summary>
        [DataMember]
        public string LOT_ATTR09 { get; set; }

        /// <summary>
        /// 批次属性10
        /// </summary>
        [DataMember]
        public string LOT_ATTR10 { get; set; }

        /// <summary>
        ///生产日期 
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

        /// <summary>
        /// 供应商
        /// </summary>
        [DataMember]
        public string VENDOR_ID { get; set; }

        /// <summary>
        /// 入库单号
        /// </summary>
        [DataMember]
        public string RECEIPT_ID { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string SKU_DESCR { get; set; }

        /// <summary>
        /// 出库单号
        /// </summary>
        [DataMember]
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 客户
        /// </summary>
        [DataMember]
        public string CONSIGNEE_ID { get; set; }

        /// <summary>
        /// EIQ料号
        /// </summary>
        [DataMember]
        public string ITEM_NO_ID { get; set; }

        /// <summary>
        /// 进货报关单号
        /// </summary>
        [DataMember]
        public string IMPORT_DECLARATIONS_ID { get; set; }

        /// <summary>
        /// 出货报关单号
        /// </summary>
        [DataMember]
        public string EXPORT_DECLARATIONS_ID { get; set; }


    }
}
