using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Udf Grid Report Setting Detail query conditions
    /// </summary>
    [DataContract]
    public class UdfGridReportSettingDetailQueryEntity : BaseQuery
    {
        /// <summary>
        /// Report ID
        /// </summary>
        [DataMember]
        public string ReportID { get; set; }

        /// <summary>
        /// Line ID
        /// </summary>
        [DataMember]
        public string LineID { get; set; }

        /// <summary>
        /// Ctrl ID
        /// </summary>
        [DataMember]
        public string CtrlID { get; set; }

        /// <summary>
        /// Ctrl Label
        /// </summary>
        [DataMember]
        public string CtrlLabel { get; set; }

        /// <summary>
        /// Ctrl Type
        /// </summary>
        [DataMember]
        public string CtrlType { get; set; }

        /// <summary>
        /// Default Value
        /// </summary>
        [DataMember]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Param Name
        /// </summary>
        [DataMember]
        public string ParamName { get; set; }

        /// <summary>
        /// Is Must Input
        /// </summary>
        [DataMember]
        public string IsMustInput { get; set; }

        /// <summary>
        /// Udf1
        /// </summary>
        [DataMember]
        public string Udf1 { get; set; }

        /// <summary>
        /// Udf2
        /// </summary>
        [DataMember]
        public string Udf2 { get; set; }

        /// <summary>
        /// Udf3
        /// </summary>
        [DataMember]
        public string Udf3 { get; set; }

        /// <summary>
        /// Udf4
        /// </summary>
        [DataMember]
        public string Udf4 { get; set; }

        /// <summary>
        /// Udf5
        /// </summary>
        [DataMember]
        public string Udf5 { get; set; }
    }
}
