using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Shipment Stat By Order Rpt query conditions
    /// </summary>
    [DataContract]
    public class ShipmentStatByOrderRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// ORDER ID
        /// </summary>
        [DataMember]
        public string ORDER_ID { get; set; }

        /// <summary>
        /// EXTERN ORDER ID
        /// </summary>
        [DataMember]
        public string EXTERN_ORDER_ID { get; set; }

        /// <summary>
        /// REFERENCE NUM
        /// </summary>
        [DataMember]
        public string REFERENCE_NUM { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// CUSTOMER ID
        /// </summary>
        [DataMember]
        public string CUSTOMER_ID { get; set; }

        /// <summary>
        /// TYPE
        /// </summary>
        [DataMember]
        public string TYPE { get; set; }

        /// <summary>
        /// Start Date Time
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }

        /// <summary>
        /// End Date Time
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }
    }
}
