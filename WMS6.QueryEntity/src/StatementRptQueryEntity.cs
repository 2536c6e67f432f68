using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Statement Rpt query conditions
    /// </summary>
    [DataContract]
    public class StatementRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Statement Date
        /// </summary>
        [DataMember]
        public string StatementDate { get; set; }
    }
}
