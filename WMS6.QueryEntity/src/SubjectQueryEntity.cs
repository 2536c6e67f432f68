using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Subject query conditions
    /// </summary>
    [DataContract]
    public class SubjectQueryEntity : BaseQuery
    {
        /// <summary>
        /// Subject ID
        /// </summary>
        [DataMember]
        public string SubjectID { get; set; }

        /// <summary>
        /// Subject Name
        /// </summary>
        [DataMember]
        public string SubjectName { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
