using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Diff Count Rpt query conditions
    /// </summary>
    [DataContract]
    public class DiffCountRptQueryEntity : BaseQuery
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
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }

        /// <summary>
        /// Start Loc
        /// </summary>
        [DataMember]
        public string StartLoc { get; set; }

        /// <summary>
        /// Sku Descr
        /// </summary>
        [DataMember]
        public string SkuDescr { get; set; }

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
        /// Lot
        /// </summary>
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// LPN
        /// </summary>
        [DataMember]
        public string LPN { get; set; }

        /// <summary>
        /// Zone ID
        /// </summary>
        [DataMember]
        public string ZoneID { get; set; }
    }
}
