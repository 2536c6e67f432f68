/*
 * Carries one adjustment header record, its audit fields and its list of detail lines, as a WCF
 * data contract. Each public property reads and writes a private backing field, and only the
 * properties carry [DataMember], so the serializer goes through them rather than the fields. A
 * caller either builds an instance with the parameterless constructor and fills it through
 * setters, or passes every header value to the full constructor; in both cases the detail list has
 * to be assigned separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Timers;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Because no member sets Name or Order, DataContractSerializer writes each member under its
    /// property name in alphabetical order, so renaming a property changes the serialized form that
    /// clients see.
    /// </summary>
    [DataContract]
    public class AdjustmentInfo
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
        string _adjustment_id;
        [DataMember]
        public string AdjustmentID
        {
            get { return this._adjustment_id; }
            set { this._adjustment_id = value; }
        }
        string _owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return this._owner_id; }
            set { this._owner_id = value; }
        }
        DateTime _adjustment_date;
        [DataMember]
        public DateTime AdjustmentDate
        {
            get { return this._adjustment_date; }
            set { this._adjustment_date = value; }
        }
        string _is_active;
        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }
        string _remark;
        [DataMember]
        public string Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }
        /// <summary>
        /// The setter and the constructor keep the array reference they are given rather than a
        /// copy, so a later change to the caller's array shows through this property.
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
        /// <summary>
        /// Stays null until assigned: neither constructor creates the list, and
        /// DataContractSerializer does not run constructors when it deserializes, so readers must
        /// handle null before adding or iterating.
        /// </summary>
        List<AdjustmentDetailInfo> _AdjustmentDetail;
        [DataMember]
        public List<AdjustmentDetailInfo> AdjustmentDetail
        {
            get { return this._AdjustmentDetail; }
            set { this._AdjustmentDetail = value; }
        }
        public AdjustmentInfo() { }
        /// <summary>
        /// Parameter order differs from property order, with remark placed last, so positional
        /// calls must follow this signature and not the property layout.
        /// </summary>
        public AdjustmentInfo(int rowid, string wh_id, string adjustment_id, string owner_id, DateTime adjustment_date, string is_active, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date,string remark)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.AdjustmentID = adjustment_id;
            this.OwnerID = owner_id;
            this.AdjustmentDate = adjustment_date;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            this.Remark = remark;
        }
    }
}
