using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Billing Credence query conditions
    /// </summary>
    [DataContract]
    public class BillingCredenceQueryEntity : BaseQuery
    {
        /// <summary>
        /// Doc ID
        /// </summary>
        [DataMember]
        public string DocID { get; set; }

        /// <summary>
        /// Doc Type
        /// </summary>
        [DataMember]
        public string DocType { get; set; }

        /// <summary>
        /// Due From To
        /// </summary>
        [DataMember]
        public string DueFromTo { get; set; }

        /// <summary>
        /// Billing Object
        /// </summary>
        [DataMember]
        public string BillingObject { get; set; }

        /// <summary>
        /// Billing Object ID
        /// </summary>
        [DataMember]
        public string BillingObjectID { get; set; }

        /// <summary>
        /// Credence Type
        /// </summary>
        [DataMember]
        public string CredenceType { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }

        /// <summary>
        /// Is Statement
        /// </summary>
        [DataMember]
        public string IsStatement { get; set; }
    }
}
