using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Zone query conditions
    /// </summary>
    [DataContract]
    public class ZoneQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Zone ID
        /// </summary>
        [DataMember]
        public string ZoneID { get; set; }

        /// <summary>
        /// Max Cube
        /// </summary>
        [DataMember]
        public string MaxCube { get; set; }

        /// <summary>
        /// Max Weight
        /// </summary>
        [DataMember]
        public string MaxWeight { get; set; }

        /// <summary>
        /// Max Casecnt
        /// </summary>
        [DataMember]
        public string MaxCasecnt { get; set; }
    }
}
