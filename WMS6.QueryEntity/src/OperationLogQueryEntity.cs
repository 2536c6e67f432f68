using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Operation Log query conditions
    /// </summary>
    [DataContract]
    public class OperationLogQueryEntity : BaseQuery
    {
        /// <summary>
        /// User ID
        /// </summary>
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// Start Datetime
        /// </summary>
        [DataMember]
        public string StartDatetime { get; set; }

        /// <summary>
        /// End Datetime
        /// </summary>
        [DataMember]
        public string EndDatetime { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Wh ID
        /// </summary>
        [DataMember]
        public string WhID { get; set; }
    }
}
