using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Work Class query conditions
    /// </summary>
    [DataContract]
    public class WorkClassQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Work Class ID
        /// </summary>
        [DataMember]
        public string WorkClassID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Create Date
        /// </summary>
        [DataMember]
        public string CreateDate { get; set; }
    }
}
