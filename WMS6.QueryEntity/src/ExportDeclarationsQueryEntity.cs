using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Export Declarations query conditions
    /// </summary>
    [DataContract]
    public class ExportDeclarationsQueryEntity : BaseQuery
    {
        /// <summary>
        /// Declarations ID
        /// </summary>
        [DataMember]
        public string DeclarationsID { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Declarations Type
        /// </summary>
        [DataMember]
        public string DeclarationsType { get; set; }

        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public string OrderID { get; set; }

        /// <summary>
        /// Declarations Date
        /// </summary>
        [DataMember]
        public string DeclarationsDate { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }
    }
}
