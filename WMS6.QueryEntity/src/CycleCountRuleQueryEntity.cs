using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Cycle Count Rule query conditions
    /// </summary>
    [DataContract]
    public class CycleCountRuleQueryEntity : BaseQuery
    {
        /// <summary>
        /// Cc Adj Rule ID
        /// </summary>
        [DataMember]
        public string CcAdjRuleID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Pos Adj Lot
        /// </summary>
        [DataMember]
        public string PosAdjLot { get; set; }

        /// <summary>
        /// Pos Adj Produce Date
        /// </summary>
        [DataMember]
        public string PosAdjProduceDate { get; set; }

        /// <summary>
        /// Pos Adj Expiry Date
        /// </summary>
        [DataMember]
        public string PosAdjExpiryDate { get; set; }

        /// <summary>
        /// Pos Adj Receipt Date
        /// </summary>
        [DataMember]
        public string PosAdjReceiptDate { get; set; }

        /// <summary>
        /// Qty Gtr Zero
        /// </summary>
        [DataMember]
        public string QtyGtrZero { get; set; }

        /// <summary>
        /// Neg Adj Lot
        /// </summary>
        [DataMember]
        public string NegAdjLot { get; set; }

        /// <summary>
        /// Neg Adj Produce Date
        /// </summary>
        [DataMember]
        public string NegAdjProduceDate { get; set; }

        /// <summary>
        /// Neg Adj Expiry Date
        /// </summary>
        [DataMember]
        public string NegAdjExpiryDate { get; set; }

        /// <summary>
        /// Neg Adj Receipt Date
        /// </summary>
        [DataMember]
        public string NegAdjReceiptDate { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
