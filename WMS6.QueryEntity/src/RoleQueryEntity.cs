using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Role query conditions
    /// </summary>
    [DataContract]
    public class RoleQueryEntity : BaseQuery
    {
        /// <summary>
        /// IsActive
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// RoleID
        /// </summary>
        [DataMember]
        public string RoleID { get; set; }

        /// <summary>
        /// RoleName
        /// </summary>
        [DataMember]
        public string RoleName { get; set; }
    }
}
