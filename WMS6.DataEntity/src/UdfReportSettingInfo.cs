/*
 * Pairs a report's identifier, name and report file with its list of UdfReportSettingDetailInfo
 * lines in one data contract, so the header and its lines travel together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A user-defined report setting with its lines.
    /// </summary>
    [DataContract]
    public class UdfReportSettingInfo
    {
        private string report_file;
        [DataMember]
        public string ReportFile
        {
            get { return report_file; }
            set { this.report_file = value; }
        }

        private string report_id;
        [DataMember]
        public string ReportID
        {
            get { return report_id; }
            set { this.report_id = value; }
        }

        private string report_name;
        [DataMember]
        public string ReportName
        {
            get { return report_name; }
            set { this.report_name = value; }
        }

        /// <summary>
        /// This field has no initializer, and DataContractSerializer runs neither constructors nor
        /// field initializers. The list is therefore null whenever it was never set or is absent
        /// from the payload.
        /// </summary>
        private List<UdfReportSettingDetailInfo> udf_report_setting_detail_infos;
        [DataMember]
        public List<UdfReportSettingDetailInfo> UdfReportSettingDetailInfos
        {
            get { return udf_report_setting_detail_infos; }
            set { this.udf_report_setting_detail_infos = value; }
        }
    }
}
