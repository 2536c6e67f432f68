using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Cycle Count Class query conditions
    /// </summary>
    [DataContract]
    public class CycleCountClassQueryEntity : BaseQuery
    {
        /// <summary>
        /// Class ID
        /// </summary>
        [DataMember]
        public string ClassID { get; set; }

        /// <summary>
        /// Cycle Days
        /// </summary>
        [DataMember]
        public string CycleDays { get; set; }

        /// <summary>
        /// Pos Qty Variance
        /// </summary>
        [DataMember]
        public string PosQtyVariance { get; set; }

        /// <summary>
        /// Neg Cnt Variance
        /// </summary>
        [DataMember]
        public string NegCntVariance { get; set; }

        /// <summary>
        /// Pos Value Variance
        /// </summary>
        [DataMember]
        public string PosValueVariance { get; set; }

        /// <summary>
        /// Neg Value Variance
        /// </summary>
        [DataMember]
        public string NegValueVariance { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
