using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Xorders query conditions
    /// </summary>
    [DataContract]
    public class XordersQueryEntity : BaseQuery
    {
        /// <summary>
        /// Po ID
        /// </summary>
        [DataMember]
        public string PoID { get; set; }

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
        /// Receipt ID
        /// </summary>
        [DataMember]
        public string ReceiptID { get; set; }
    }
}
