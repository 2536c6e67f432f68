using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Transport Equipment query conditions
    /// </summary>
    [DataContract]
    public class TransportEquipmentQueryEntity : BaseQuery
    {
        /// <summary>
        /// Transport Equipment ID
        /// </summary>
        [DataMember]
        public string TransportEquipmentID { get; set; }

        /// <summary>
        /// Carrier ID
        /// </summary>
        [DataMember]
        public string CarrierID { get; set; }

        /// <summary>
        /// Equipment Type ID
        /// </summary>
        [DataMember]
        public string EquipmentTypeID { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
