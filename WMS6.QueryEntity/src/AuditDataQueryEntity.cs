using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Audit Data query conditions
    /// </summary>
    [DataContract]
    public class AuditDataQueryEntity : BaseQuery
    {
        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Table Name
        /// </summary>
        [DataMember]
        public string TableName { get; set; }

        /// <summary>
        /// Col Name
        /// </summary>
        [DataMember]
        public string ColName { get; set; }

        /// <summary>
        /// Primary Key
        /// </summary>
        [DataMember]
        public string PrimaryKey { get; set; }

        /// <summary>
        /// Start Time
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }

        /// <summary>
        /// End Time
        /// </summary>
        [DataMember]
        public string EndTime { get; set; }

        /// <summary>
        /// For Insert
        /// </summary>
        [DataMember]
        public string ForInsert { get; set; }

        /// <summary>
        /// For Update
        /// </summary>
        [DataMember]
        public string ForUpdate { get; set; }

        /// <summary>
        /// For Delete
        /// </summary>
        [DataMember]
        public string ForDelete { get; set; }
    }
}
