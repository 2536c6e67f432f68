using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Message Command query conditions
    /// </summary>
    [DataContract]
    public class MessageCommandQueryEntity : BaseQuery
    {
        /// <summary>
        /// Wh ID
        /// </summary>
        [DataMember]
        public string WhID { get; set; }

        /// <summary>
        /// Message Type
        /// </summary>
        [DataMember]
        public string MessageType { get; set; }

        /// <summary>
        /// Message ID
        /// </summary>
        [DataMember]
        public string MessageID { get; set; }

        /// <summary>
        /// Message Title
        /// </summary>
        [DataMember]
        public string MessageTitle { get; set; }

        /// <summary>
        /// Message Is Send
        /// </summary>
        [DataMember]
        public string MessageIsSend { get; set; }

        /// <summary>
        /// Message Is Read
        /// </summary>
        [DataMember]
        public string MessageIsRead { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
