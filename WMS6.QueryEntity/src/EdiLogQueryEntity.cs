using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Edi Log query conditions
    /// </summary>
    [DataContract]
    public class EdiLogQueryEntity : BaseQuery
    {
        /// <summary>
        /// Wh ID
        /// </summary>
        [DataMember]
        public string WhID { get; set; }
    }
}
