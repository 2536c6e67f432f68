/*
 * Carries the criteria for a shipment order status report query as a data contract extending
 * BaseQuery, so every property marked DataMember is serialized with it.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class ShipmentOrderStatusRptQueryEntity : BaseQuery
    {
        [DataMember]
        public string ORDER_ID { get; set; }
        [DataMember]
        public string EXTERN_ORDER_ID { get; set; }
        [DataMember]
        public string OWNER_ID { get; set; }
        [DataMember]
        public string SKU_ID { get; set; }
        [DataMember]
        public string SKU_CLASS_ID { get; set; }
        [DataMember]
        public string CONSIGNEE_ID { get; set; }
        [DataMember]
        public string TYPE { get; set; }
        [DataMember]
        public string STATUS { get; set; }
        /// <summary>
        /// The time range is kept as strings, so this class parses or checks no date format.
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }
        [DataMember]
        public string EndTime { get; set; }
    }
}
