using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Employee Work Rpt query conditions
    /// </summary>
    [DataContract]
    public class EmployeeWorkRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// EMPLOYEE ID
        /// </summary>
        [DataMember]
        public string EMPLOYEE_ID { get; set; }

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
