using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Putaway Rule Detail query conditions
    /// </summary>
    [DataContract]
    public class PutawayRuleDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Putaway Rule ID
        /// </summary>
        [DataMember]
        public string PutawayRuleID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Pa Strategy
        /// </summary>
        [DataMember]
        public string PaStrategy { get; set; }

        /// <summary>
        /// From Loc
        /// </summary>
        [DataMember]
        public string FromLoc { get; set; }

        /// <summary>
        /// To Loc
        /// </summary>
        [DataMember]
        public string ToLoc { get; set; }

        /// <summary>
        /// Zone
        /// </summary>
        [DataMember]
        public string Zone { get; set; }

        /// <summary>
        /// Dim Restriction01
        /// </summary>
        [DataMember]
        public string DimRestriction01 { get; set; }

        /// <summary>
        /// Dim Restriction02
        /// </summary>
        [DataMember]
        public string DimRestriction02 { get; set; }

        /// <summary>
        /// Dim Restriction03
        /// </summary>
        [DataMember]
        public string DimRestriction03 { get; set; }

        /// <summary>
        /// Dim Restriction04
        /// </summary>
        [DataMember]
        public string DimRestriction04 { get; set; }

        /// <summary>
        /// Dim Restriction05
        /// </summary>
        [DataMember]
        public string DimRestriction05 { get; set; }

        /// <summary>
        /// Dim Restriction06
        /// </summary>
        [DataMember]
        public string DimRestriction06 { get; set; }

        /// <summary>
        /// Loc State Restriction01
        /// </summary>
        [DataMember]
        public string LocStateRestriction01 { get; set; }

        /// <summary>
        /// Loc State Restriction02
        /// </summary>
        [DataMember]
        public string LocStateRestriction02 { get; set; }

        /// <summary>
        /// Loc State Restriction03
        /// </summary>
        [DataMember]
        public string LocStateRestriction03 { get; set; }

        /// <summary>
        /// Loc State Restriction04
        /// </summary>
        [DataMember]
        public string LocStateRestriction04 { get; set; }

        /// <summary>
        /// Loc State Restriction05
        /// </summary>
        [DataMember]
        public string LocStateRestriction05 { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
