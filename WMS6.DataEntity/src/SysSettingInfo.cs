/*
 * Represents one system setting row for a warehouse: an identifier, a description, a current
 * value, a default value, a type and two flags, plus a byte-array Ts and audit fields. Every field
 * has a DataMember property so the object can pass through DataContractSerializer. It is filled
 * either by setters after the empty constructor or all at once by the fourteen-argument
 * constructor. The class stores whatever it is given; it does not fall back from Value to
 * ValueDefault, and it does not interpret ParamType, IsModifiable or Effective.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class SysSettingInfo
    {
        #region Field


        private int _rowid;
        private string _wh_id;
        private string _sys_setting_id;
        private string _descr;
        /// <summary>
        /// Value and ValueDefault are both kept as strings whatever ParamType holds, and this class
        /// performs no conversion between them.
        /// </summary>
        private string _value;
        private string _value_default;
        private string _param_type;
        /// <summary>
        /// IsModifiable and Effective are strings rather than bools, so the class accepts any text.
        /// The flag values that callers compare against are not enforced here.
        /// </summary>
        private string _is_modifiable;
        private string _effective;
        /// <summary>
        /// Ts holds a byte array by reference. Assigning it through the constructor or the setter
        /// shares the caller's array rather than copying it, so later edits to that array show
        /// here.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        #endregion

        #region Constructor

        public SysSettingInfo()
        {
        }

        /// <summary>
        /// Parameters map one to one onto properties in declaration order. Ten of the fourteen
        /// parameters are strings, so the compiler cannot catch two of them passed in the wrong
        /// position.
        /// </summary>
        public SysSettingInfo(int rowid, string wh_id, string sys_setting_id, string descr, string value, string value_default, string param_type, string is_modifiable, string effective, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.SysSettingID = sys_setting_id;
            this.Descr = descr;
            this.Value = value;
            this.ValueDefault = value_default;
            this.ParamType = param_type;
            this.IsModifiable = is_modifiable;
            this.Effective = effective;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }

        #endregion

        #region Public Properity

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }
        [DataMember]
        public string SysSettingID
        {
            get { return _sys_setting_id; }
            set { _sys_setting_id = value; }
        }
        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set { _descr = value; }
        }
        [DataMember]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        [DataMember]
        public string ValueDefault
        {
            get { return _value_default; }
            set { _value_default = value; }
        }
        [DataMember]
        public string ParamType
        {
            get { return _param_type; }
            set { _param_type = value; }
        }
        [DataMember]
        public string IsModifiable
        {
            get { return _is_modifiable; }
            set { _is_modifiable = value; }
        }
        [DataMember]
        public string Effective
        {
            get { return _effective; }
            set { _effective = value; }
        }
        [DataMember]
        public byte[] Ts
        {
            get { return _ts; }
            set { _ts = value; }
        }
        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }
        [DataMember]
        public DateTime CreatedDate
        {
            get { return _created_date; }
            set { _created_date = value; }
        }
        [DataMember]
        public string UpdatedBy
        {
            get { return _updated_by; }
            set { _updated_by = value; }
        }
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        #endregion
    }
}
