using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Receipt Detail query conditions
    /// </summary>
    [DataContract]
    public class ReceiptDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Is Palletized
        /// </summary>
        [DataMember]
        public string IsPalletized { get; set; }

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
        /// External Receipt ID
        /// </summary>
        [DataMember]
        public string ExternalReceiptID { get; set; }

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
        /// Po ID
        /// </summary>
        [DataMember]
        public string PoID { get; set; }

        /// <summary>
        /// Receipt Date
        /// </summary>
        [DataMember]
        public string ReceiptDate { get; set; }

        /// <summary>
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }

        /// <summary>
        /// Vendor ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }

        /// <summary>
        /// External Lot
        /// </summary>
        [DataMember]
        public string ExternalLot { get; set; }
    }
}
