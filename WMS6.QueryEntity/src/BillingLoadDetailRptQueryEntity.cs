using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Billing Load Detail Rpt query conditions
    /// </summary>
    [DataContract]
    public class BillingLoadDetailRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// DOC TYPE
        /// </summary>
        [DataMember]
        public string DOC_TYPE { get; set; }

        /// <summary>
        /// DOC ID
        /// </summary>
        [DataMember]
        public string DOC_ID { get; set; }

        /// <summary>
        /// EXTERNAL DOC ID
        /// </summary>
        [DataMember]
        public string EXTERNAL_DOC_ID { get; set; }

        /// <summary>
        /// COST TYPE
        /// </summary>
        [DataMember]
        public string COST_TYPE { get; set; }

        /// <summary>
        /// DUE FROM TO
        /// </summary>
        [DataMember]
        public string DUE_FROM_TO { get; set; }

        /// <summary>
        /// IS HOLIDAY
        /// </summary>
        [DataMember]
        public string IS_HOLIDAY { get; set; }

        /// <summary>
        /// OWNER ID
        /// </summary>
        [DataMember]
        public string OWNER_ID { get; set; }

        /// <summary>
        /// EMPLOYEE ID
        /// </summary>
        [DataMember]
        public string EMPLOYEE_ID { get; set; }

        /// <summary>
        /// WORK CLASS
        /// </summary>
        [DataMember]
        public string WORK_CLASS { get; set; }

        /// <summary>
        /// IS PRINTED
        /// </summary>
        [DataMember]
        public string IS_PRINTED { get; set; }

        /// <summary>
        /// Start Date Time
        /// </summary>
        [DataMember]
        public string StartDateTime { get; set; }

        /// <summary>
        /// End Date Time
        /// </summary>
        [DataMember]
        public string EndDateTime { get; set; }
    }
}
