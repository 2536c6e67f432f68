using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Customer query conditions
    /// </summary>
    [DataContract]
    public class CustomerQueryEntity : BaseQuery
    {
        /// <summary>
        /// 客户代码
        /// </summary>
        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Company
        /// </summary>
        [DataMember]
        public string Company { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
