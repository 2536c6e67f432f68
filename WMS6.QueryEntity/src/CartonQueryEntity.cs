using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Carton query conditions
    /// </summary>
    [DataContract]
    public class CartonQueryEntity : BaseQuery
    {
        /// <summary>
        /// Carton ID
        /// </summary>
        [DataMember]
        public string CartonID { get; set; }

        /// <summary>
        /// Carton Group
        /// </summary>
        [DataMember]
        public string CartonGroup { get; set; }

        /// <summary>
        /// Carton Type
        /// </summary>
        [DataMember]
        public string CartonType { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
