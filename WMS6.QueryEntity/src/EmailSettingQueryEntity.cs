using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Email Setting query conditions
    /// </summary>
    [DataContract]
    public class EmailSettingQueryEntity : BaseQuery
    {
        /// <summary>
        /// Email Setting ID
        /// </summary>
        [DataMember]
        public string EmailSettingID { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
