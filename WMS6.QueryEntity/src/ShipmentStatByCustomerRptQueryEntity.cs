/*
 * Holds a serializable owner filter plus start and end times, all as strings, for a
 * shipment-by-customer statistics report query.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class ShipmentStatByCustomerRptQueryEntity : BaseQuery
    {

        /// <summary>
        /// Owner ID filter; with no Name given, the data contract uses this underscored upper-case
        /// name as it stands.
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }
    }
}
