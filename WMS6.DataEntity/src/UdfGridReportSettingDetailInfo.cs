/*
 * Describes one line of a user-defined grid report setting as a data contract of plain get/set
 * properties. Each property is marked DataMember, so it is serialized under its property name. A
 * line carries the ReportID of its setting and an int LineID. The control fields, parameter name
 * and default value are stored exactly as given, with no validation. Five free text slots, Udf1 to
 * Udf5, travel with the line.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a user-defined grid report setting.
    /// </summary>
    [DataContract]
    public class UdfGridReportSettingDetailInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string ctrl_id;
        [DataMember]
        public string CtrlID
        {
            get { return ctrl_id; }
            set { this.ctrl_id = value; }
        }

        private string ctrl_label;
        [DataMember]
        public string CtrlLabel
        {
            get { return ctrl_label; }
            set { this.ctrl_label = value; }
        }

        private string ctrl_type;
        [DataMember]
        public string CtrlType
        {
            get { return ctrl_type; }
            set { this.ctrl_type = value; }
        }

        /// <summary>
        /// DefaultValue is held as text whatever CtrlType says, so any typed conversion happens in
        /// the code that consumes it.
        /// </summary>
        private string default_value;
        [DataMember]
        public string DefaultValue
        {
            get { return default_value; }
            set { this.default_value = value; }
        }

        /// <summary>
        /// IsMustInput is a string rather than a bool; the text is passed through unchanged and its
        /// meaning is set by whoever reads it.
        /// </summary>
        private string is_must_input;
        [DataMember]
        public string IsMustInput
        {
            get { return is_must_input; }
            set { this.is_must_input = value; }
        }

        /// <summary>
        /// An int, so a line built or deserialized without this member has LineID 0, which a reader
        /// cannot tell apart from an explicit 0.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string param_name;
        [DataMember]
        public string ParamName
        {
            get { return param_name; }
            set { this.param_name = value; }
        }

        private string report_id;
        [DataMember]
        public string ReportID
        {
            get { return report_id; }
            set { this.report_id = value; }
        }

        /// <summary>
        /// Udf1 to Udf5 have no fixed meaning in this class; they are plain strings that stay null
        /// until set.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
