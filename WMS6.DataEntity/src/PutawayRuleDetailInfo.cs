/*
 * Describes one line of a putaway rule as a data contract. It holds the owning warehouse and rule
 * identifier, a line number, a strategy string, a from/to location pair and a zone. It also holds
 * six dimension restrictions, five location-state restrictions, a location selection value, an
 * active flag, a byte array Ts, audit fields and a description. All twenty-seven values sit in
 * private fields behind plain [DataMember] properties, with no validation and no defaults beyond
 * those of the language. A PutawayRuleInfo carries a list of these objects, and the long
 * constructor builds one from a full row in a single call.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 上架规则从表
    /// </summary>
    [DataContract]
    public class PutawayRuleDetailInfo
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
        /// <summary>
        /// An int separate from RowID. Nothing in this class checks that line numbers are unique or
        /// ordered within a rule, so any ordering of lines is left to the code that fills and reads
        /// them.
        /// </summary>
        [DataMember]
        public int LineID
        {
            get { return _line_id; }
            set { _line_id = value; }
        }
        [DataMember]
        public string PaStrategy
        {
            get { return _pa_strategy; }
            set { _pa_strategy = value; }
        }
        /// <summary>
        /// FromLoc and ToLoc are independent strings and are never compared here, so an empty, null
        /// or reversed pair is stored exactly as given.
        /// </summary>
        [DataMember]
        public string FromLoc
        {
            get { return _from_loc; }
            set { _from_loc = value; }
        }
        [DataMember]
        public string ToLoc
        {
            get { return _to_loc; }
            set { _to_loc = value; }
        }
        [DataMember]
        public string Zone
        {
            get { return _zone; }
            set { _zone = value; }
        }
        /// <summary>
        /// The six DimRestriction slots are separate properties rather than a collection. Adding a
        /// seventh means a new field, property, constructor parameter and assignment, and it
        /// changes the data contract.
        /// </summary>
        [DataMember]
        public string DimRestriction01
        {
            get { return _dim_restriction01; }
            set { _dim_restriction01 = value; }
        }
        [DataMember]
        public string DimRestriction02
        {
            get { return _dim_restriction02; }
            set { _dim_restriction02 = value; }
        }
        [DataMember]
        public string DimRestriction03
        {
            get { return _dim_restriction03; }
            set { _dim_restriction03 = value; }
        }
        [DataMember]
        public string DimRestriction04
        {
            get { return _dim_restriction04; }
            set { _dim_restriction04 = value; }
        }
        [DataMember]
        public string DimRestriction05
        {
            get { return _dim_restriction05; }
            set { _dim_restriction05 = value; }
        }
        [DataMember]
        public string DimRestriction06
        {
            get { return _dim_restriction06; }
            set { _dim_restriction06 = value; }
        }
        /// <summary>
        /// Uses the same fixed-slot layout as the dimension restrictions, with five slots instead
        /// of six.
        /// </summary>
        [DataMember]
        public string LocStateRestriction01
        {
            get { return _loc_state_restriction01; }
            set { _loc_state_restriction01 = value; }
        }
        [DataMember]
        public string LocStateRestriction02
        {
            get { return _loc_state_restriction02; }
            set { _loc_state_restriction02 = value; }
        }
        [DataMember]
        public string LocStateRestriction03
        {
            get { return _loc_state_restriction03; }
            set { _loc_state_restriction03 = value; }
        }
        [DataMember]
        public string LocStateRestriction04
        {
            get { return _loc_state_restriction04; }
            set { _loc_state_restriction04 = value; }
        }
        [DataMember]
        public string LocStateRestriction05
        {
            get { return _loc_state_restriction05; }
            set { _loc_state_restriction05 = value; }
        }
        [DataMember]
        public string LocSelection
        {
            get { return _loc_selection; }
            set { _loc_selection = value; }
        }
        /// <summary>
        /// A string, not a bool, so the class accepts any value; its meaning is set by the code
        /// that reads it.
        /// </summary>
        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
        }
        /// <summary>
        /// The setter stores the array reference without copying, so the caller and this object
        /// share the same bytes.
        /// </summary>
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
        /// Declared last and passed last to the constructor, after the audit fields. In
        /// PutawayRuleInfo, by contrast, the text value Descr is the fourth parameter.
        /// </summary>
        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Leaves RowID and LineID at 0, both dates at DateTime.MinValue, and every string and Ts
        /// at null.
        /// </summary>
        public PutawayRuleDetailInfo()
        {
        }
        /// <summary>
        /// The parameters follow the property order exactly. Twenty-two of the twenty-seven are
        /// strings, many of them next to each other, so a shifted argument still compiles and
        /// silently fills the wrong restriction slot. Named arguments make such calls easier to
        /// check.
        /// </summary>
        public PutawayRuleDetailInfo(int rowid, string wh_id, string putaway_rule_id, int line_id, string pa_strategy, string from_loc, string to_loc, string zone, string dim_restriction01, string dim_restriction02, string dim_restriction03, string dim_restriction04, string dim_restriction05, string dim_restriction06, string loc_state_restriction01, string loc_state_restriction02, string loc_state_restriction03, string loc_state_restriction04, string loc_state_restriction05, string loc_selection, string is_active, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date, string description)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.PutawayRuleID = putaway_rule_id;
            this.LineID = line_id;
            this.PaStrategy = pa_strategy;
            this.FromLoc = from_loc;
            this.ToLoc = to_loc;
            this.Zone = zone;
            this.DimRestriction01 = dim_restriction01;
            this.DimRestriction02 = dim_restriction02;
            this.DimRestriction03 = dim_restriction03;
            this.DimRestriction04 = dim_restriction04;
            this.DimRestriction05 = dim_restriction05;
            this.DimRestriction06 = dim_restriction06;
            this.LocStateRestriction01 = loc_state_restriction01;
            this.LocStateRestriction02 = loc_state_restriction02;
            this.LocStateRestriction03 = loc_state_restriction03;
            this.LocStateRestriction04 = loc_state_restriction04;
            this.LocStateRestriction05 = loc_state_restriction05;
            this.LocSelection = loc_selection;
            this.IsActive = is_active;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            this.Description = description;
        }
        #region 私有变量
        int _rowID;
        string _wh_id;
        string _putaway_rule_id;
        int _line_id;
        string _pa_strategy;
        string _from_loc;
        string _to_loc;
        string _zone;
        string _dim_restriction01;
        string _dim_restriction02;
        string _dim_restriction03;
        string _dim_restriction04;
        string _dim_restriction05;
        string _dim_restriction06;
        string _loc_state_restriction01;
        string _loc_state_restriction02;
        string _loc_state_restriction03;
        string _loc_state_restriction04;
        string _loc_state_restriction05;
        string _loc_selection;
        string _is_active;
        byte[] _ts;
        string _created_by;
        System.DateTime _created_date;
        string _updated_by;
        System.DateTime _updated_date;
        string _description;
        #endregion
    }
}
