using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Apportion Rule query conditions
    /// </summary>
    [DataContract]
    public class ApportionRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// 货主ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        [DataMember]
        public string SeqNo { get; set; }

        /// <summary>
        /// 出货允许超量
        /// </summary>
        [DataMember]
        public string AllowOverShipment { get; set; }

        /// <summary>
        /// 最大许可超量
        /// </summary>
        [DataMember]
        public string MaximumPerOver { get; set; }
    }
}
