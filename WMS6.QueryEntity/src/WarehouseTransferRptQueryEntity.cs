using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Warehouse Transfer Rpt query conditions
    /// </summary>
    [DataContract]
    public class WarehouseTransferRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Intransit ID
        /// </summary>
        [DataMember]
        public string IntransitID { get; set; }

        /// <summary>
        /// Src Wh Db ID
        /// </summary>
        [DataMember]
        public string SrcWhDbID { get; set; }

        /// <summary>
        /// Dest Wh Db ID
        /// </summary>
        [DataMember]
        public string DestWhDbID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku Class ID
        /// </summary>
        [DataMember]
        public string SkuClassID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Receipt ID
        /// </summary>
        [DataMember]
        public string ReceiptID { get; set; }

        /// <summary>
        /// Actual Ship Date
        /// </summary>
        [DataMember]
        public string ActualShipDate { get; set; }

        /// <summary>
        /// EXTERNAL LOT
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT { get; set; }

        /// <summary>
        /// LOT ATTR01
        /// </summary>
        [DataMember]
        public string LOT_ATTR01 { get; set; }

        /// <summary>
        /// LOT ATTR02
        /// </summary>
        [DataMember]
        public string LOT_ATTR02 { get; set; }

        /// <summary>
        /// LOT ATTR03
        /// </summary>
        [DataMember]
        public string LOT_ATTR03 { get; set; }

        /// <summary>
        /// LOT ATTR04
        /// </summary>
        [DataMember]
        public string LOT_ATTR04 { get; set; }

        /// <summary>
        /// LOT ATTR05
        /// </summary>
        [DataMember]
        public string LOT_ATTR05 { get; set; }

        /// <summary>
        /// LOT ATTR06
        /// </summary>
        [DataMember]
        public string LOT_ATTR06 { get; set; }

        /// <summary>
        /// LOT ATTR07
        /// </summary>
        [DataMember]
        public string LOT_ATTR07 { get; set; }

        /// <summary>
        /// LOT ATTR08
        /// </summary>
        [DataMember]
        public string LOT_ATTR08 { get; set; }

        /// <summary>
        /// LOT ATTR09
        /// </summary>
        [DataMember]
        public string LOT_ATTR09 { get; set; }

        /// <summary>
        /// LOT ATTR10
        /// </summary>
        [DataMember]
        public string LOT_ATTR10 { get; set; }

        /// <summary>
        /// PRODUCE DATE
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE { get; set; }

        /// <summary>
        /// EXPIRY DATE
        /// </summary>
        [DataMember]
        public string EXPIRY_DATE { get; set; }
    }
}
