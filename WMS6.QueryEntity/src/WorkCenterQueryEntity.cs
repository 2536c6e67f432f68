using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Work Center query conditions
    /// </summary>
    [DataContract]
    public class WorkCenterQueryEntity : BaseQuery
    {
        /// <summary>
        /// Work Center ID
        /// </summary>
        [DataMember]
        public string WorkCenterID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Loc
        /// </summary>
        [DataMember]
        public string Loc { get; set; }

        /// <summary>
        /// Loc Inbound
        /// </summary>
        [DataMember]
        public string LocInbound { get; set; }

        /// <summary>
        /// Loc Op Complete
        /// </summary>
        [DataMember]
        public string LocOpComplete { get; set; }

        /// <summary>
        /// Loc Finished Good
        /// </summary>
        [DataMember]
        public string LocFinishedGood { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
