using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Wave Template query conditions
    /// </summary>
    [DataContract]
    public class WaveTemplateQueryEntity : BaseQuery
    {
        /// <summary>
        /// Wave Template ID
        /// </summary>
        [DataMember]
        public string WaveTemplateID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }
    }
}
