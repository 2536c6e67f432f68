using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Loading Rpt query conditions
    /// </summary>
    [DataContract]
    public class LoadingRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Bol ID
        /// </summary>
        [DataMember]
        public string BolID { get; set; }

        /// <summary>
        /// Extern Order Id2
        /// </summary>
        [DataMember]
        public string ExternOrderId2 { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Paid
        /// </summary>
        [DataMember]
        public string Paid { get; set; }

        /// <summary>
        /// Begin Date
        /// </summary>
        [DataMember]
        public string BeginDate { get; set; }

        /// <summary>
        /// End Date
        /// </summary>
        [DataMember]
        public string EndDate { get; set; }
    }
}
