/*
 * Carries one application setting record as a WCF data contract. Every public property is marked
 * DataMember, so DataContractSerializer writes and reads all ten values, and each value is kept in
 * its own private field. The two constructors differ only in whether the values are filled at
 * once. Neither one validates or converts anything, so empty, null or default values pass through
 * unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class AppSettingInfo
    {
        private int _rowid;
        private string _app_setting_id;
        private string _descr;
        private string _value;
        private string _is_modifiable;
        /// <summary>
        /// The setter stores the caller's array reference, so later changes to that array show
        /// through Ts.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        /// <summary>
        /// CreatedDate stays at DateTime.MinValue when the parameterless constructor is used and
        /// nothing sets it; UpdatedDate behaves the same way.
        /// </summary>
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }

        [DataMember]
        public string AppSettingID
        {
            get { return _app_setting_id; }
            set { _app_setting_id = value; }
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
        public string IsModifiable 
        { 	get{return _is_modifiable;} 
            set{_is_modifiable = value;}  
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

        /// <summary>
        /// DataContractSerializer does not call this constructor when deserializing, so setup added
        /// here would not run for objects read from a message.
        /// </summary>
        public AppSettingInfo() { }
        /// <summary>
        /// Parameters map one-to-one, in order, onto the properties. Several neighbouring
        /// parameters are strings, so swapping two of them still compiles and stores the values in
        /// the wrong properties.
        /// </summary>
        public AppSettingInfo(int rowid, string app_setting_id, string descr, string value, string is_modifiable, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            RowID = rowid;

            AppSettingID = app_setting_id;

            Descr = descr;

            Value = value;

            IsModifiable = is_modifiable;

            Ts = ts;

            CreatedBy = created_by;

            CreatedDate = created_date;

            UpdatedBy = updated_by;

            UpdatedDate = updated_date;
        }
    }
}
