using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Purchase Order query conditions
    /// </summary>
    [DataContract]
    public class PurchaseOrderQueryEntity : BaseQuery
    {
        /// <summary>
        /// 采购订单号
        /// </summary>
        [DataMember]
        public string PoID { get; set; }

        /// <summary>
        /// 采购订单组
        /// </summary>
        [DataMember]
        public string PoGroup { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [DataMember]
        public string PoType { get; set; }

        /// <summary>
        /// 订单日期
        /// </summary>
        [DataMember]
        public string PoDate { get; set; }

        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }

        /// <summary>
        /// 供应商名
        /// </summary>
        [DataMember]
        public string VendorName { get; set; }

        /// <summary>
        /// 供应商参考
        /// </summary>
        [DataMember]
        public string VendorRef { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// 外部订单号
        /// </summary>
        [DataMember]
        public string ExternalPoID { get; set; }
    }
}
