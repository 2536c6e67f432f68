/*
 * Represents a putaway rule header as a data contract, together with its detail lines. It holds
 * the warehouse, rule identifier, description, active and system-created flags, a byte array Ts,
 * audit fields, and a List of PutawayRuleDetailInfo. The scalar values are set through the
 * eleven-argument constructor or the setters, but the detail list can only be assigned through its
 * own property. Serializing a header therefore also serializes every detail object in its list.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 上架规则配置
    /// </summary>
    [DataContract]
    public class PutawayRuleInfo
    {
        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }
        [DataMember]
        public string PutawayRuleID
        {
            get { return _putaway_rule_id; }
            set { _putaway_rule_id = value; }
        }
        [DataMember]
        public string Descr
        {
            get { return _descr; }
            set { _descr = value; }
        }
        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
        }
        [DataMember]
        public string SystemCreated
        {
            get { return _system_created; }
            set { _system_created = value; }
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
        public System.DateTime CreatedDate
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
        public System.DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }
        /// <summary>
        /// The property has the same name as its element type, so inside this class the bare name
        /// PutawayRuleDetailInfo can mean either one, and C# resolves it by context. The list
        /// reference is stored as given, so adding to the caller's list also changes this rule.
        /// </summary>
        [DataMember]
        public List<PutawayRuleDetailInfo> PutawayRuleDetailInfo
        {
            get { return _putawayruledetailInfo; }
            set { _putawayruledetailInfo = value; }
        }

        public PutawayRuleInfo()
        {
        }
        /// <summary>
        /// Does not set the detail list, which stays null until assigned, so code that iterates
        /// PutawayRuleDetailInfo after this constructor must allow for null. Nothing here checks
        /// that the lines' WhID and PutawayRuleID match the header's.
        /// </summary>
        public PutawayRuleInfo(int rowid, string wh_id, string putaway_rule_id, string descr, string is_active, string system_created, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.PutawayRuleID = putaway_rule_id;
            this.Descr = descr;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
        #region 私有变量
        int _rowID;
        string _wh_id;
        string _putaway_rule_id;
        string _descr;
        string _is_active;
        string _system_created;
        byte[] _ts;
        string _created_by;
        System.DateTime _created_date;
        string _updated_by;
        System.DateTime _updated_date;
        List<PutawayRuleDetailInfo> _putawayruledetailInfo;
        #endregion
    }
}
