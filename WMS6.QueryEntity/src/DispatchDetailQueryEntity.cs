using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Dispatch Detail query conditions
    /// </summary>
    [DataContract]
    public class DispatchDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Dispatch ID
        /// </summary>
        [DataMember]
        public string DispatchID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Delivery Order ID
        /// </summary>
        [DataMember]
        public string DeliveryOrderID { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
