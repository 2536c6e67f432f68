using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Purchase Plan Rpt query conditions
    /// </summary>
    [DataContract]
    public class PurchasePlanRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// SKU CLASS ID
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; }

        /// <summary>
        /// SKU ID
        /// </summary>
        [DataMember]
        public string SKU_ID { get; set; }
    }
}
