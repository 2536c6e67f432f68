using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Accessorial Charges query conditions
    /// </summary>
    [DataContract]
    public class AccessorialChargesQueryEntity : BaseQuery
    {
        /// <summary>
        /// Accessorial Type
        /// </summary>
        [DataMember]
        public string AccessorialType { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }
    }
}
