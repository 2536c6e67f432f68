using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Finance Sales Detail Rpt query conditions
    /// </summary>
    [DataContract]
    public class FinanceSalesDetailRptQueryEntiry : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Customer ID
        /// </summary>
        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Start Datetime
        /// </summary>
        [DataMember]
        public string StartDatetime { get; set; }

        /// <summary>
        /// End Datetime
        /// </summary>
        [DataMember]
        public string EndDatetime { get; set; }
    }
}
