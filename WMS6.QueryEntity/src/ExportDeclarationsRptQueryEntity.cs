using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Export Declarations Rpt query conditions
    /// </summary>
    [DataContract]
    public class ExportDeclarationsRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Declarations ID
        /// </summary>
        [DataMember]
        public string DeclarationsID { get; set; }

        /// <summary>
        /// Company Declarations ID
        /// </summary>
        [DataMember]
        public string CompanyDeclarationsID { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Owner Order ID
        /// </summary>
        [DataMember]
        public string OwnerOrderID { get; set; }

        /// <summary>
        /// Verification Form ID
        /// </summary>
        [DataMember]
        public string VerificationFormID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Declarations Date
        /// </summary>
        [DataMember]
        public string DeclarationsDate { get; set; }
    }
}
