/*
 * Groups a grid report setting's identifier and name with its detail lines in one data contract,
 * so a single serialized object carries the header and all its lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A user-defined grid report setting with its lines.
    /// </summary>
    [DataContract]
    public class UdfGridReportSettingInfo
    {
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
        /// Not initialized here, so the list is null until assigned; callers that iterate it must
        /// check for null first.
        /// </summary>
        private List<UdfGridReportSettingDetailInfo> udf_grid_report_setting_detail_infos;
        [DataMember]
        public List<UdfGridReportSettingDetailInfo> UdfGridReportSettingDetailInfos
        {
            get { return udf_grid_report_setting_detail_infos; }
            set { this.udf_grid_report_setting_detail_infos = value; }
        }
    }
}
