using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Filter Config Header query conditions
    /// </summary>
    [DataContract]
    public class FilterConfigHeaderQueryEntity : BaseQuery
    {
        /// <summary>
        /// Table Name
        /// </summary>
        [DataMember]
        public string TableName { get; set; }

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
        /// System Created
        /// </summary>
        [DataMember]
        public string SystemCreated { get; set; }
    }
}
