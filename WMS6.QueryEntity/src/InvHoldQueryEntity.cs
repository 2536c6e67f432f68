using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Inv Hold query conditions
    /// </summary>
    [DataContract]
    public class InvHoldQueryEntity : BaseQuery
    {
        /// <summary>
        /// Inv Hold ID
        /// </summary>
        [DataMember]
        public string InvHoldID { get; set; }

        /// <summary>
        /// Lot
        /// </summary>
        [DataMember]
        public string Lot { get; set; }

        /// <summary>
        /// Lpn ID
        /// </summary>
        [DataMember]
        public string LpnID { get; set; }

        /// <summary>
        /// Loc
        /// </summary>
        [DataMember]
        public string Loc { get; set; }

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
        /// Is Hold
        /// </summary>
        [DataMember]
        public string IsHold { get; set; }

        /// <summary>
        /// Hold Reason Code
        /// </summary>
        [DataMember]
        public string HoldReasonCode { get; set; }

        /// <summary>
        /// Hold By
        /// </summary>
        [DataMember]
        public string HoldBy { get; set; }

        /// <summary>
        /// Hold Date
        /// </summary>
        [DataMember]
        public string HoldDate { get; set; }

        /// <summary>
        /// Released By
        /// </summary>
        [DataMember]
        public string ReleasedBy { get; set; }

        /// <summary>
        /// Released Date
        /// </summary>
        [DataMember]
        public string ReleasedDate { get; set; }
    }
}
