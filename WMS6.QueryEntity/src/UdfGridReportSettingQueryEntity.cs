using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Udf Grid Report Setting query conditions
    /// </summary>
    [DataContract]
    public class UdfGridReportSettingQueryEntity : BaseQuery
    {
        /// <summary>
        /// Report ID
        /// </summary>
        [DataMember]
        public string ReportID { get; set; }

        /// <summary>
        /// Report Name
        /// </summary>
        [DataMember]
        public string ReportName { get; set; }
    }
}
