using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Equipment Type query conditions
    /// </summary>
    [DataContract]
    public class EquipmentTypeQueryEntity : BaseQuery
    {
        /// <summary>
        /// Equipment Type ID
        /// </summary>
        [DataMember]
        public string EquipmentTypeID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Cubic Capacity
        /// </summary>
        [DataMember]
        public string CubicCapacity { get; set; }

        /// <summary>
        /// Weight Capacity
        /// </summary>
        [DataMember]
        public string WeightCapacity { get; set; }

        /// <summary>
        /// Length
        /// </summary>
        [DataMember]
        public string Length { get; set; }

        /// <summary>
        /// Width
        /// </summary>
        [DataMember]
        public string Width { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        [DataMember]
        public string Height { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
