using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Shipment Stat Split Customer Rpt query conditions
    /// </summary>
    [DataContract]
    public class ShipmentStatSplitCustomerRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// SKU CLASS ID
        /// </summary>
        [DataMember]
        public string SKU_CLASS_ID { get; set; }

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
