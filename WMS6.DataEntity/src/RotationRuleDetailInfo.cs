/*
 * Holds one detail line of a rotation rule as a plain data object that DataContractSerializer can
 * carry between processes. Each public property reads and writes its own private field with no
 * checks, conversion or derived values, so what goes in is what comes back out. An object is
 * filled either through the setters or through the full constructor, and no member depends on
 * another being set first.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members marked [DataMember] are serialized. The private fields carry no attribute, so
    /// the properties alone define the wire shape. With no Order given, they are written in
    /// alphabetical order by name.
    /// </summary>
    [DataContract]
    public class RotationRuleDetailInfo
    {
        #region private variables 
        private int _row_id;
	    private string _wh_id;
	    private string _rotation_rule_id;
	    private string _lot_attributes;
	    private int _line_id;
	    private string _descr;
	    private string _rotation;
	    private string _is_active;
	    private byte[] _ts;
	    private string _created_by;
	    private DateTime _created_date;
	    private string _updated_by;
	    private DateTime _updated_date;

       #endregion

        #region public properties
        /// <summary>
        /// No Name is set on any DataMember, so each property name is also its contract member
        /// name. Renaming a property breaks the match with any peer that still sends or expects the
        /// old name.
        /// </summary>
        [DataMember]
        public int RowID
        {
            get { return this._row_id; }
            set { this._row_id = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return this._wh_id; }
            set { this._wh_id = value; }
        }

        [DataMember]
        public string RotationRuleID
        {
            get { return this._rotation_rule_id; }
            set { this._rotation_rule_id = value; }
        }

        [DataMember]
        public string LotAttributes
        {
            get { return this._lot_attributes; }
            set { this._lot_attributes = value; }
        }

        [DataMember]
        public int LineID
        {
            get { return this._line_id; }
            set { this._line_id = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return this._descr; }
            set { this._descr = value; }
        }

        [DataMember]
        public string Rotation
        {
            get { return this._rotation; }
            set { this._rotation = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }

        /// <summary>
        /// The setter keeps the array reference it is handed, so later changes a caller makes to
        /// that array show up in Ts.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get { return this._ts; }
            set { this._ts = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this._created_by; }
            set { this._created_by = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return this._created_date; }
            set { this._created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return this._updated_by; }
            set { this._updated_by = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this._updated_date; }
            set { this._updated_date = value; }
        }


        #endregion

        #region constructors

        /// <summary>
        /// Leaves ints at 0, strings and Ts null, and both dates at DateTime.MinValue.
        /// DataContractSerializer runs neither constructor when it rebuilds an object.
        /// </summary>
        public RotationRuleDetailInfo() { }

        /// <summary>
        /// Copies all thirteen arguments through the setters in parameter order. Neighbouring
        /// parameters such as wh_id and rotation_rule_id share a type, so swapping them at a call
        /// site compiles and stores each in the other's property.
        /// </summary>
        public RotationRuleDetailInfo(
                int rowid,
                string wh_id,
                string rotation_rule_id,
                string lot_attributes,
                int line_id,
                string descr,
                string rotation,
                string is_active,
                byte[] ts,
                string created_by,
                DateTime created_date,
                string updated_by,
                DateTime updated_date
            )
        {
            this.RowID = rowid;
		    this.WhID = wh_id;
		    this.RotationRuleID = rotation_rule_id;
		    this.LotAttributes = lot_attributes;
		    this.LineID = line_id;
		    this.Descr = descr;
		    this.Rotation = rotation;
		    this.IsActive = is_active;
		    this.Ts = ts;
		    this.CreatedBy = created_by;
		    this.CreatedDate = created_date;
		    this.UpdatedBy = updated_by;
		    this.UpdatedDate = updated_date;

        }


        #endregion
    }
}
