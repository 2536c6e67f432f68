using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Rent Wh Detail Rpt query conditions
    /// </summary>
    [DataContract]
    public class RentWhDetailRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// DEPARTMENT ID
        /// </summary>
        [DataMember]
        public string DEPARTMENT_ID { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// ZONE NO
        /// </summary>
        [DataMember]
        public string ZONE_NO { get; set; }

        /// <summary>
        /// MANGAGE TYPE
        /// </summary>
        [DataMember]
        public string MANGAGE_TYPE { get; set; }
    }
}
