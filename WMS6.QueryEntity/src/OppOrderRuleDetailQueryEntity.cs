using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Opp Order Rule Detail query conditions
    /// </summary>
    [DataContract]
    public class OppOrderRuleDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Opp Order Rule ID
        /// </summary>
        [DataMember]
        public string OppOrderRuleID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Opp Order Strategy
        /// </summary>
        [DataMember]
        public string OppOrderStrategy { get; set; }

        /// <summary>
        /// Priority From
        /// </summary>
        [DataMember]
        public string PriorityFrom { get; set; }

        /// <summary>
        /// Priority To
        /// </summary>
        [DataMember]
        public string PriorityTo { get; set; }

        /// <summary>
        /// Order Date Start Days
        /// </summary>
        [DataMember]
        public string OrderDateStartDays { get; set; }

        /// <summary>
        /// Order Date End Days
        /// </summary>
        [DataMember]
        public string OrderDateEndDays { get; set; }

        /// <summary>
        /// Req Ship Date Start Days
        /// </summary>
        [DataMember]
        public string ReqShipDateStartDays { get; set; }

        /// <summary>
        /// Req Ship Date End Days
        /// </summary>
        [DataMember]
        public string ReqShipDateEndDays { get; set; }

        /// <summary>
        /// Order Type Include
        /// </summary>
        [DataMember]
        public string OrderTypeInclude { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
