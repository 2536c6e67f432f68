/*
 * Holds one line of a task rule as a WCF data contract. It carries the rule id and a line number,
 * a strategy, a task type and its description, a pick code, an active flag, a byte array and audit
 * fields. Every property simply reads and writes its private field, with no checking or
 * conversion. Instances are filled either through setters after the empty constructor, or all at
 * once through the full constructor, which assigns through the same setters.
 */
using System;
using System.Runtime.Serialization;
using System.Timers;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the [DataMember] properties are serialized. With no Name or Order given, they appear
    /// under their property names in alphabetical order, so renaming one changes the serialized
    /// form.
    /// </summary>
    [DataContract]
    public class TaskRuleDetailInfo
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
        string _task_rule_id;
        [DataMember]
        public string TaskRuleID
        {
            get { return this._task_rule_id; }
            set { this._task_rule_id = value; }
        }
        /// <summary>
        /// LineID is a plain int, so an unset line reads as 0. The class does not check that line
        /// numbers within one TaskRuleID are unique or in sequence.
        /// </summary>
        int _line_id;
        [DataMember]
        public int LineID
        {
            get { return this._line_id; }
            set { this._line_id = value; }
        }
        string _task_strategy;
        [DataMember]
        public string TaskStrategy
        {
            get { return this._task_strategy; }
            set { this._task_strategy = value; }
        }
        string _descr;
        [DataMember]
        public string Descr
        {
            get { return this._descr; }
            set { this._descr = value; }
        }
        string _task_type;
        [DataMember]
        public string TaskType
        {
            get { return this._task_type; }
            set { this._task_type = value; }
        }
        /// <summary>
        /// TaskTypeDescr is stored alongside TaskType but is not derived from it, so the caller has
        /// to fill both for them to match.
        /// </summary>
        string _task_type_descr;
        [DataMember]
        public string TaskTypeDescr
        {
            get { return this._task_type_descr; }
            set { this._task_type_descr = value; }
        }
        string _task_pick_code;
        [DataMember]
        public string TaskPickCode
        {
            get { return this._task_pick_code; }
            set { this._task_pick_code = value; }
        }
        string _is_active;
        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }
        /// <summary>
        /// Holds the reference that is passed in, not a copy, so later writes to the caller's array
        /// show through this property.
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
        public TaskRuleDetailInfo() { }
        /// <summary>
        /// Parameters follow property declaration order, and each value goes through its setter.
        /// </summary>
        public TaskRuleDetailInfo(int rowid, string wh_id, string task_rule_id, int line_id, string task_strategy, string descr, string task_type, string task_type_descr, string task_pick_code, string is_active, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.TaskRuleID = task_rule_id;
            this.LineID = line_id;
            this.TaskStrategy = task_strategy;
            this.Descr = descr;
            this.TaskType = task_type;
            this.TaskTypeDescr = task_type_descr;
            this.TaskPickCode = task_pick_code;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
