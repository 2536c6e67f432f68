using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Wave query conditions
    /// </summary>
    [DataContract]
    public class WaveQueryEntity : BaseQuery
    {
        /// <summary>
        /// Wave ID
        /// </summary>
        [DataMember]
        public string WaveID { get; set; }

        /// <summary>
        /// External Wave ID
        /// </summary>
        [DataMember]
        public string ExternalWaveID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
