using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Calendar Group query conditions
    /// </summary>
    [DataContract]
    public class CalendarGroupQueryEntity : BaseQuery
    {
        /// <summary>
        /// check value .
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Calendar Group ID
        /// </summary>
        [DataMember]
        public string CalendarGroupID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }
    }
}
