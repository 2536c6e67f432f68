using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Lot Attribute query conditions
    /// </summary>
    [DataContract]
    public class LotAttributeQueryEntity : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Lot
        /// </summary>
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// External Lot
        /// </summary>
        [DataMember]
        public string ExternalLot { get; set; }

        /// <summary>
        /// Vendor ID
        /// </summary>
        [DataMember]
        public string VendorID { get; set; }

        /// <summary>
        /// Produce Date
        /// </summary>
        [DataMember]
        public string ProduceDate { get; set; }

        /// <summary>
        /// Expiry Date
        /// </summary>
        [DataMember]
        public string ExpiryDate { get; set; }

        /// <summary>
        /// Receipt Date
        /// </summary>
        [DataMember]
        public string ReceiptDate { get; set; }

        /// <summary>
        /// Lot Attr01
        /// </summary>
        [DataMember]
        public string LotAttr01 { get; set; }

        /// <summary>
        /// Lot Attr02
        /// </summary>
        [DataMember]
        public string LotAttr02 { get; set; }

        /// <summary>
        /// Lot Attr03
        /// </summary>
        [DataMember]
        public string LotAttr03 { get; set; }

        /// <summary>
        /// Lot Attr04
        /// </summary>
        [DataMember]
        public string LotAttr04 { get; set; }

        /// <summary>
        /// Lot Attr05
        /// </summary>
        [DataMember]
        public string LotAttr05 { get; set; }

        /// <summary>
        /// Lot Attr06
        /// </summary>
        [DataMember]
        public string LotAttr06 { get; set; }

        /// <summary>
        /// Lot Attr07
        /// </summary>
        [DataMember]
        public string LotAttr07 { get; set; }

        /// <summary>
        /// Lot Attr08
        /// </summary>
        [DataMember]
        public string LotAttr08 { get; set; }

        /// <summary>
        /// Lot Attr09
        /// </summary>
        [DataMember]
        public string LotAttr09 { get; set; }

        /// <summary>
        /// Lot Attr10
        /// </summary>
        [DataMember]
        public string LotAttr10 { get; set; }
    }
}
