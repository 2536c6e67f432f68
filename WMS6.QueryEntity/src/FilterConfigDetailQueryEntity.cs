using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Filter Config Detail query conditions
    /// </summary>
    [DataContract]
    public class FilterConfigDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Filter Name
        /// </summary>
        [DataMember]
        public string FilterName { get; set; }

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

        /// <summary>
        /// Record Type
        /// </summary>
        [DataMember]
        public string RecordType { get; set; }
    }
}
