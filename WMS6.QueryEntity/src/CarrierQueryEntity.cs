using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Carrier query conditions
    /// </summary>
    [DataContract]
    public class CarrierQueryEntity : BaseQuery
    {
        /// <summary>
        /// 承运商ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// 公司名
        /// </summary>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// 地址行
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
