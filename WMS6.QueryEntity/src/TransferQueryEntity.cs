using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Transfer query conditions
    /// </summary>
    [DataContract]
    public class TransferQueryEntity : BaseQuery
    {
        /// <summary>
        /// Transfer ID
        /// </summary>
        [DataMember]
        public string TransferID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Transfer Type
        /// </summary>
        [DataMember]
        public string TransferType { get; set; }
    }
}
