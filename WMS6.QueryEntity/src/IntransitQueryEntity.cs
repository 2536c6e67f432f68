using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Intransit query conditions
    /// </summary>
    [DataContract]
    public class IntransitQueryEntity : BaseQuery
    {
        /// <summary>
        /// Intransit ID
        /// </summary>
        [DataMember]
        public string IntransitID { get; set; }

        /// <summary>
        /// Src Wh Db ID
        /// </summary>
        [DataMember]
        public string SrcWhDbID { get; set; }

        /// <summary>
        /// Dest Wh Db ID
        /// </summary>
        [DataMember]
        public string DestWhDbID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Receipt ID
        /// </summary>
        [DataMember]
        public string ReceiptID { get; set; }

        /// <summary>
        /// Order Date
        /// </summary>
        [DataMember]
        public string OrderDate { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
