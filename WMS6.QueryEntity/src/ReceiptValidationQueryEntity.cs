using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Receipt Validation query conditions
    /// </summary>
    [DataContract]
    public class ReceiptValidationQueryEntity : BaseQuery
    {
        /// <summary>
        /// Receipt Validation ID
        /// </summary>
        [DataMember]
        public string ReceiptValidationID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
