using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// General Ledger query conditions
    /// </summary>
    [DataContract]
    public class GeneralLedgerQueryEntity : BaseQuery
    {
        /// <summary>
        /// General Ledger ID
        /// </summary>
        [DataMember]
        public string GeneralLedgerID { get; set; }

        /// <summary>
        /// General Ledger Name
        /// </summary>
        [DataMember]
        public string GeneralLedgerName { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
