using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Tariff query conditions
    /// </summary>
    [DataContract]
    public class TariffQueryEntity : BaseQuery
    {
        /// <summary>
        /// Tariff ID
        /// </summary>
        [DataMember]
        public string TariffID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
