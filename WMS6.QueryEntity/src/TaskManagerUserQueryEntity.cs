using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Task Manager User query conditions
    /// </summary>
    [DataContract]
    public class TaskManagerUserQueryEntity : BaseQuery
    {
        /// <summary>
        /// User ID
        /// </summary>
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// User Group
        /// </summary>
        [DataMember]
        public string UserGroup { get; set; }

        /// <summary>
        /// Equipment Profile ID
        /// </summary>
        [DataMember]
        public string EquipmentProfileID { get; set; }

        /// <summary>
        /// Task Strategy ID
        /// </summary>
        [DataMember]
        public string TaskStrategyID { get; set; }
    }
}
