/*
 * Holds one code entry of a code type as a WCF data contract. It carries a sequence number, a
 * description, a remark, flag strings and audit fields. The properties just read and write private
 * fields with no checks, and only the properties are serialized. The full constructor assigns all
 * thirteen values through the setters. The empty constructor leaves strings null, numbers at 0 and
 * dates at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using System.Timers;

namespace WMS6.DataEntity
{
    /// <summary>
    /// With no Name or Order on any member, DataContractSerializer writes the members under their
    /// property names in alphabetical order, so renaming a property changes the serialized form.
    /// </summary>
    [DataContract]
    public class SysCodeDetailInfo
    {
        int _rowid;
        [DataMember]
        public int RowID
        {
            get { return this._rowid; }
            set { this._rowid = value; }
        }
        string _wh_id;
        [DataMember]
        public string WhID
        {
            get { return this._wh_id; }
            set { this._wh_id = value; }
        }
        string _sys_code_type;
        [DataMember]
        public string SysCodeType
        {
            get { return this._sys_code_type; }
            set { this._sys_code_type = value; }
        }
        /// <summary>
        /// SeqNo is only stored here. The class neither sorts entries nor keeps their numbers
        /// unique, so entries keep whatever numbering they are given.
        /// </summary>
        int _seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return this._seq_no; }
            set { this._seq_no = value; }
        }
        string _sys_code;
        [DataMember]
        public string SysCode
        {
            get { return this._sys_code; }
            set { this._sys_code = value; }
        }
        string _description;
        [DataMember]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }
        string _remark;
        [DataMember]
        public string Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }
        /// <summary>
        /// SystemCreated and IsActive are free strings; no allowed values are defined or checked in
        /// this class.
        /// </summary>
        string _system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return this._system_created; }
            set { this._system_created = value; }
        }
        string _is_active;
        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }
        string _created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return this._created_by; }
            set { this._created_by = value; }
        }
        /// <summary>
        /// An unset date stays at DateTime.MinValue, and that value is what gets serialized.
        /// </summary>
        DateTime _created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return this._created_date; }
            set { this._created_date = value; }
        }
        string _updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return this._updated_by; }
            set { this._updated_by = value; }
        }
        DateTime _updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this._updated_date; }
            set { this._updated_date = value; }
        }
        public SysCodeDetailInfo() { }
        /// <summary>
        /// Parameters map one to one onto the properties in declaration order, each assigned
        /// through its setter.
        /// </summary>
        public SysCodeDetailInfo(int rowid, string wh_id, string sys_code_type, int seq_no, string sys_code, string description, string remark, string system_created, string is_active, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.SysCodeType = sys_code_type;
            this.SeqNo = seq_no;
            this.SysCode = sys_code;
            this.Description = description;
            this.Remark = remark;
            this.SystemCreated = system_created;
            this.IsActive = is_active;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
