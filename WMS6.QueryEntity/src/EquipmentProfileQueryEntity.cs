using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Equipment Profile query conditions
    /// </summary>
    [DataContract]
    public class EquipmentProfileQueryEntity : BaseQuery
    {
        /// <summary>
        /// EquipmentProfileID
        /// </summary>
        [DataMember]
        public string EquipmentProfileID { get; set; }

        /// <summary>
        /// Desc
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// IsActive
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
