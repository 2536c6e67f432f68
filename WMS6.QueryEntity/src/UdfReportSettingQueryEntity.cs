using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Udf Report Setting query conditions
    /// </summary>
    [DataContract]
    public class UdfReportSettingQueryEntity : BaseQuery
    {
        /// <summary>
        /// Report ID
        /// </summary>
        [DataMember]
        public string ReportID { get; set; }

        /// <summary>
        /// Report File
        /// </summary>
        [DataMember]
        public string ReportFile { get; set; }

        /// <summary>
        /// Report Name
        /// </summary>
        [DataMember]
        public string ReportName { get; set; }
    }
}
