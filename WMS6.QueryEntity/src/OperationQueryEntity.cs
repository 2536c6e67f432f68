using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Operation query conditions
    /// </summary>
    [DataContract]
    public class OperationQueryEntity : BaseQuery
    {
        /// <summary>
        /// Operation ID
        /// </summary>
        [DataMember]
        public string OperationID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Operation Type
        /// </summary>
        [DataMember]
        public string OperationType { get; set; }
    }
}
