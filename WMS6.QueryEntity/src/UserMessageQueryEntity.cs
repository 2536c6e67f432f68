using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// User Message query conditions
    /// </summary>
    [DataContract]
    public class UserMessageQueryEntity : BaseQuery
    {
        /// <summary>
        /// From User ID
        /// </summary>
        [DataMember]
        public string FromUserID { get; set; }

        /// <summary>
        /// To User ID
        /// </summary>
        [DataMember]
        public string ToUserID { get; set; }

        /// <summary>
        /// Message Title
        /// </summary>
        [DataMember]
        public string MessageTitle { get; set; }

        /// <summary>
        /// Message Content
        /// </summary>
        [DataMember]
        public string MessageContent { get; set; }

        /// <summary>
        /// System Created
        /// </summary>
        [DataMember]
        public string SystemCreated { get; set; }

        /// <summary>
        /// Is Read
        /// </summary>
        [DataMember]
        public string IsRead { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }

        /// <summary>
        /// Updated By
        /// </summary>
        [DataMember]
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Updated Date
        /// </summary>
        [DataMember]
        public string UpdatedDate { get; set; }
    }
}
