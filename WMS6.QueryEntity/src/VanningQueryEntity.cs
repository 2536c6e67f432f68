using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Vanning query conditions
    /// </summary>
    [DataContract]
    public class VanningQueryEntity : BaseQuery
    {
        /// <summary>
        /// Vanning ID
        /// </summary>
        [DataMember]
        public string VanningID { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Order Type
        /// </summary>
        [DataMember]
        public string OrderType { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Vanning Date
        /// </summary>
        [DataMember]
        public string VanningDate { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }
    }
}
