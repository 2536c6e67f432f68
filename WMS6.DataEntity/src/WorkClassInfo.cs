/*
 * Holds one work class record as a WCF data contract. It carries warehouse and work class
 * identifiers, a description, a remark, an active flag, a byte array and audit fields. Properties
 * only pass values to and from private fields, and the full constructor sets all eleven of them
 * through the setters.
 */
using System;
using System.Runtime.Serialization;
using System.Timers;


namespace WMS6.DataEntity
{
    /// <summary>
    /// With no Name or Order on the members, DataContractSerializer writes them under their
    /// property names in alphabetical order, so renaming a property changes the serialized form.
    /// </summary>
    [DataContract]
    public class WorkClassInfo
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
        string _work_class_id;
        [DataMember]
        public string WorkClassID
        {
            get { return this._work_class_id; }
            set { this._work_class_id = value; }
        }
        string _descr;
        [DataMember]
        public string Descr
        {
            get { return this._descr; }
            set { this._descr = value; }
        }
        string _remark;
        [DataMember]
        public string Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }
        string _is_active;
        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }
        /// <summary>
        /// Keeps the array reference it is given rather than a copy, so later changes to the
        /// caller's array show through this property.
        /// </summary>
        byte[] _ts;
        [DataMember]
        public byte[] Ts
        {
            get { return this._ts; }
            set { this._ts = value; }
        }
        string _created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return this._created_by; }
            set { this._created_by = value; }
        }
        /// <summary>
        /// The creation date is exposed as CreateDate, not CreatedDate, and that property name is
        /// also its serialized member name. Code or contracts that expect CreatedDate will not
        /// match it.
        /// </summary>
        DateTime _create_date;
        [DataMember]
        public DateTime CreateDate
        {
            get { return this._create_date; }
            set { this._create_date = value; }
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
        public WorkClassInfo() { }
        /// <summary>
        /// create_date feeds CreateDate. A date never passed in or set stays at DateTime.MinValue.
        /// </summary>
        public WorkClassInfo(int rowid, string wh_id, string work_class_id, string descr, string remark, string is_active, byte[] ts, string created_by, DateTime create_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.WorkClassID = work_class_id;
            this.Descr = descr;
            this.Remark = remark;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreateDate = create_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
