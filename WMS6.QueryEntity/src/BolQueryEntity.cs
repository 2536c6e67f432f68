using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Bol query conditions
    /// </summary>
    [DataContract]
    public class BolQueryEntity : BaseQuery
    {
        /// <summary>
        /// Bol ID
        /// </summary>
        [DataMember]
        public string BolID { get; set; }
    }
}
