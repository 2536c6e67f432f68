using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Pack query conditions
    /// </summary>
    [DataContract]
    public class PackQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Pack ID
        /// </summary>
        [DataMember]
        public string PackID { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string Description { get; set; }
    }
}
