/*
 * Describes one input control in a user-defined report's settings: the report and line it belongs
 * to, the control's id, label, type and default value, the parameter name it feeds, a must-input
 * flag, five spare Udf strings and audit stamps. The class only stores these values through direct
 * get/set properties. It does no lookup, parsing or validation, and any meaning given to CtrlType,
 * DefaultValue or IsMustInput comes from the code that reads the object. The full constructor
 * copies each argument into the matching property in declaration order.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContractAttribute]
    public class UdfReportSettingDetailInfo
    {
        #region Private

        private int _rowID;
        private string _whID;
        private string _reportID;
        /// <summary>
        /// LineID is an int that defaults to 0. Nothing here enforces its uniqueness or ordering
        /// within a ReportID.
        /// </summary>
        private int _lineID;
        private string _ctrlID;
        private string _ctrlLable;
        private string _ctrlType;
        private string _defaultValue;
        private string _paramName;
        private string _isMustInput;
        private string _udf1;
        private string _udf2;
        private string _udf3;
        private string _udf4;
        private string _udf5;
        private string _createdBy;
        private System.DateTime _createdDate;
        private string _updatedBy;
        private System.DateTime _updatedDate;

        #endregion

        #region Properties

        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }

        /// <summary>
        /// This property is spelled WHID, while the other entities use WhID. Because DataMember
        /// takes the property name by default, the serialized member name differs too, and code
        /// that matches members by name must use the exact spelling.
        /// </summary>
        [DataMember]
        public string WHID
        {
            get { return _whID; }
            set { _whID = value; }
        }

        [DataMember]
        public string ReportID
        {
            get { return _reportID; }
            set { _reportID = value; }
        }

        [DataMember]
        public int LineID
        {
            get { return _lineID; }
            set { _lineID = value; }
        }

        [DataMember]
        public string CtrlID
        {
            get { return _ctrlID; }
            set { _ctrlID = value; }
        }

        /// <summary>
        /// CtrlLable is the name as it stands. Renaming it would change the serialized member name.
        /// </summary>
        [DataMember]
        public string CtrlLable
        {
            get { return _ctrlLable; }
            set { _ctrlLable = value; }
        }

        [DataMember]
        public string CtrlType
        {
            get { return _ctrlType; }
            set { _ctrlType = value; }
        }

        [DataMember]
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        [DataMember]
        public string ParamName
        {
            get { return _paramName; }
            set { _paramName = value; }
        }

        /// <summary>
        /// IsMustInput is a string, so the values that mean required are set only by the callers
        /// that write and test it.
        /// </summary>
        [DataMember]
        public string IsMustInput
        {
            get { return _isMustInput; }
            set { _isMustInput = value; }
        }

        /// <summary>
        /// Udf1 to Udf5 are untyped spare strings. This class gives them no meaning and no length
        /// or format rule.
        /// </summary>
        [DataMember]
        public string Udf1
        {
            get { return _udf1; }
            set { _udf1 = value; }
        }

        [DataMember]
        public string Udf2
        {
            get { return _udf2; }
            set { _udf2 = value; }
        }

        [DataMember]
        public string Udf3
        {
            get { return _udf3; }
            set { _udf3 = value; }
        }

        [DataMember]
        public string Udf4
        {
            get { return _udf4; }
            set { _udf4 = value; }
        }

        [DataMember]
        public string Udf5
        {
            get { return _udf5; }
            set { _udf5 = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return _createdBy; }
            set { _createdBy = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return _updatedBy; }
            set { _updatedBy = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updatedDate; }
            set { _updatedDate = value; }
        }
        #endregion

        #region Constructors

        public UdfReportSettingDetailInfo() { }
        /// <summary>
        /// Parameter order follows the field declarations. Because most parameters are strings, a
        /// transposed pair such as ctrlID and ctrlLable still compiles and ends up in the wrong
        /// property.
        /// </summary>
        public UdfReportSettingDetailInfo(int rowID, string whID, string reportID, int lineID, string ctrlID, string ctrlLable, string ctrlType, string defaultValue, string paramName, string isMustInput, string udf1, string udf2, string udf3, string udf4, string udf5, string createdBy, DateTime createdDate, string updatedBy, DateTime updatedDate)
        {

            RowID = rowID;
            WHID = whID;
            ReportID = reportID;
            LineID = lineID;
            CtrlID = ctrlID;
            CtrlLable = ctrlLable;
            CtrlType = ctrlType;
            DefaultValue = defaultValue;
            ParamName = paramName;
            IsMustInput = isMustInput;
            Udf1 = udf1;
            Udf2 = udf2;
            Udf3 = udf3;
            Udf4 = udf4;
            Udf5 = udf5;
            CreatedBy = createdBy;
            CreatedDate = createdDate;
            UpdatedBy = updatedBy;
            UpdatedDate = updatedDate;

        } 
         
        #endregion

    } 
}
