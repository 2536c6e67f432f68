using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Area query conditions
    /// </summary>
    [DataContract]
    public class AreaQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Area ID
        /// </summary>
        [DataMember]
        public string AreaID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }
    }
}
