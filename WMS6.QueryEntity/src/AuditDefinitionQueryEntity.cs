using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Audit Definition query conditions
    /// </summary>
    [DataContract]
    public class AuditDefinitionQueryEntity : BaseQuery
    {
        /// <summary>
        /// Table Name
        /// </summary>
        [DataMember]
        public string TableName { get; set; }
    }
}
