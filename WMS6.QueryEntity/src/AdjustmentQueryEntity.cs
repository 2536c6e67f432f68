using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Adjustment query conditions
    /// </summary>
    [DataContract]
    public class AdjustmentQueryEntity : BaseQuery
    {
        /// <summary>
        /// Adjustment ID
        /// </summary>
        [DataMember]
        public string AdjustmentID { get; set; }

        /// <summary>
        /// Adjustment Date
        /// </summary>
        [DataMember]
        public string AdjustmentDate { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Wh ID
        /// </summary>
        [DataMember]
        public string WhID { get; set; }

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

        /// <summary>
        /// Reason Code
        /// </summary>
        [DataMember]
        public string ReasonCode { get; set; }
    }
}
