using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Receipt query conditions
    /// </summary>
    [DataContract]
    public class ReceiptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Receipt ID
        /// </summary>
        [DataMember]
        public string ReceiptID { get; set; }

        /// <summary>
        /// Receipt Type
        /// </summary>
        [DataMember]
        public string ReceiptType { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Po ID
        /// </summary>
        [DataMember]
        public string PoID { get; set; }

        /// <summary>
        /// External Receipt ID
        /// </summary>
        [DataMember]
        public string ExternalReceiptID { get; set; }

        /// <summary>
        /// Vendor ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }

        /// <summary>
        /// Vendor Name
        /// </summary>
        [DataMember]
        public string VendorName { get; set; }

        /// <summary>
        /// Expected Receipt Date
        /// </summary>
        [DataMember]
        public string ExpectedReceiptDate { get; set; }

        /// <summary>
        /// Lottable Match Required
        /// </summary>
        [DataMember]
        public string LottableMatchRequired { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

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
        /// Diff Qty
        /// </summary>
        [DataMember]
        public string DiffQty { get; set; }

        /// <summary>
        /// Declarations Type
        /// </summary>
        [DataMember]
        public string DeclarationsType { get; set; }

        /// <summary>
        /// Receipt Date
        /// </summary>
        [DataMember]
        public string ReceiptDate { get; set; }
    }
}
