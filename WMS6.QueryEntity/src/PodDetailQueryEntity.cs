using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Pod Detail query conditions
    /// </summary>
    [DataContract]
    public class PodDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Pod ID
        /// </summary>
        [DataMember]
        public string PodID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Bol Line ID
        /// </summary>
        [DataMember]
        public string BolLineID { get; set; }

        /// <summary>
        /// Delivery ID
        /// </summary>
        [DataMember]
        public string DeliveryID { get; set; }

        /// <summary>
        /// Delivery Line ID
        /// </summary>
        [DataMember]
        public string DeliveryLineID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Accepted Qty
        /// </summary>
        [DataMember]
        public string AcceptedQty { get; set; }

        /// <summary>
        /// Rejected Qty
        /// </summary>
        [DataMember]
        public string RejectedQty { get; set; }

        /// <summary>
        /// Lose Qty
        /// </summary>
        [DataMember]
        public string LoseQty { get; set; }

        /// <summary>
        /// Breakage Qty
        /// </summary>
        [DataMember]
        public string BreakageQty { get; set; }

        /// <summary>
        /// Pkg Breakage Qty
        /// </summary>
        [DataMember]
        public string PkgBreakageQty { get; set; }
    }
}
