using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Task Detail query conditions
    /// </summary>
    [DataContract]
    public class TaskDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Task Detail ID
        /// </summary>
        [DataMember]
        public string TaskDetailID { get; set; }

        /// <summary>
        /// Task Type
        /// </summary>
        [DataMember]
        public string TaskType { get; set; }

        /// <summary>
        /// Doc ID
        /// </summary>
        [DataMember]
        public string DocID { get; set; }

        /// <summary>
        /// Doc Line ID
        /// </summary>
        [DataMember]
        public string DocLineID { get; set; }

        /// <summary>
        /// To Loc
        /// </summary>
        [DataMember]
        public string ToLoc { get; set; }

        /// <summary>
        /// From Loc
        /// </summary>
        [DataMember]
        public string FromLoc { get; set; }

        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public string OwnerID { get; set; }

        /// <summary>
        /// Sku ID
        /// </summary>
        [DataMember]
        public string SkuID { get; set; }

        /// <summary>
        /// Priority
        /// </summary>
        [DataMember]
        public string Priority { get; set; }

        /// <summary>
        /// From Lpn ID
        /// </summary>
        [DataMember]
        public string FromLpnID { get; set; }

        /// <summary>
        /// Qty
        /// </summary>
        [DataMember]
        public string Qty { get; set; }

        /// <summary>
        /// To Lpn ID
        /// </summary>
        [DataMember]
        public string ToLpnID { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// Start Time
        /// </summary>
        [DataMember]
        public string StartTime { get; set; }

        /// <summary>
        /// End Time
        /// </summary>
        [DataMember]
        public string EndTime { get; set; }
    }
}
