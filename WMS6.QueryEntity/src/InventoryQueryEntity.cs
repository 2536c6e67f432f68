using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Inventory query conditions
    /// </summary>
    [DataContract]
    public class InventoryQueryEntity : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku Class Descr
        /// </summary>
        [DataMember]
        public string SkuClassDescr { get; set; }

        /// <summary>
        /// Sku
        /// </summary>
        [DataMember]
        public string Sku { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Sku Group
        /// </summary>
        [DataMember]
        public string SkuGroup { get; set; }

        /// <summary>
        /// QTY
        /// </summary>
        [DataMember]
        public string QTY { get; set; }

        /// <summary>
        /// Expiry Date
        /// </summary>
        [DataMember]
        public string ExpiryDate { get; set; }

        /// <summary>
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }

        /// <summary>
        /// Lot Attribute ID
        /// </summary>
        [DataMember]
        public string LotAttributeID { get; set; }

        /// <summary>
        /// Location
        /// </summary>
        [DataMember]
        public string Location { get; set; }

        /// <summary>
        /// LPN
        /// </summary>
        [DataMember]
        public string LPN { get; set; }

        /// <summary>
        /// Lot Attribute1
        /// </summary>
        [DataMember]
        public string LotAttribute1 { get; set; }

        /// <summary>
        /// Lot Attribute2
        /// </summary>
        [DataMember]
        public string LotAttribute2 { get; set; }

        /// <summary>
        /// Lot Attribute3
        /// </summary>
        [DataMember]
        public string LotAttribute3 { get; set; }

        /// <summary>
        /// Lot Attribute4
        /// </summary>
        [DataMember]
        public string LotAttribute4 { get; set; }

        /// <summary>
        /// Lot Attribute5
        /// </summary>
        [DataMember]
        public string LotAttribute5 { get; set; }

        /// <summary>
        /// Lot Attribute6
        /// </summary>
        [DataMember]
        public string LotAttribute6 { get; set; }

        /// <summary>
        /// Lot Attribute7
        /// </summary>
        [DataMember]
        public string LotAttribute7 { get; set; }

        /// <summary>
        /// Lot Attribute8
        /// </summary>
        [DataMember]
        public string LotAttribute8 { get; set; }

        /// <summary>
        /// Lot Attribute9
        /// </summary>
        [DataMember]
        public string LotAttribute9 { get; set; }

        /// <summary>
        /// Lot Attribute10
        /// </summary>
        [DataMember]
        public string LotAttribute10 { get; set; }

        /// <summary>
        /// Product Date
        /// </summary>
        [DataMember]
        public string ProductDate { get; set; }

        /// <summary>
        /// Receipt Date
        /// </summary>
        [DataMember]
        public string ReceiptDate { get; set; }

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
    }
}
