/*
 * Holds one SKU class record, with a warehouse and owner key, two descriptions, ten free Udf
 * strings and audit fields, as a data object serialized by DataContractSerializer. Every property
 * is a bare pass-through to its private field: nothing is validated, trimmed or computed, and
 * setting one property never touches another. Callers either set properties one by one after the
 * parameterless constructor or pass every value at once to the full constructor. A deserialized
 * object gets its values straight from the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the [DataMember] properties go on the wire, not the unattributed fields. With no Order
    /// set they are written alphabetically, so Udf10 falls between Udf1 and Udf2 ("Udf1" &lt;
    /// "Udf10" &lt; "Udf2") rather than after Udf9.
    /// </summary>
    [DataContract]
    public class SkuClassInfo
    {
        #region private variables 
        /// <summary>
        /// Until assigned, the strings and Ts are null, RowID is 0 and both dates are
        /// DateTime.MinValue.
        /// </summary>
        private int _row_id;
	    private string _wh_id;
	    private string _owner_id;
	    private string _sku_class_id;
	    private string _descr;
	    private string _descr2;
	    private string _udf1;
	    private string _udf2;
	    private string _udf3;
	    private string _udf4;
	    private string _udf5;
	    private string _udf6;
	    private string _udf7;
	    private string _udf8;
	    private string _udf9;
	    private string _udf10;
	    private string _is_active;
	    private byte[] _ts;
	    private string _created_by;
	    private DateTime _created_date;
	    private string _updated_by;
	    private DateTime _updated_date;

       #endregion

        #region public properties
        /// <summary>
        /// The property name doubles as the contract member name, because no Name is given in any
        /// DataMember. Renaming a property changes what is read and written on the wire.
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
        public string OwnerID
        {
            get { return this._owner_id; }
            set { this._owner_id = value; }
        }

        [DataMember]
        public string SkuClassID
        {
            get { return this._sku_class_id; }
            set { this._sku_class_id = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return this._descr; }
            set { this._descr = value; }
        }

        [DataMember]
        public string Descr2
        {
            get { return this._descr2; }
            set { this._descr2 = value; }
        }

        /// <summary>
        /// The ten Udf properties are independent strings. Nothing here requires them to be filled
        /// in order or links one to another, and an unset one stays null.
        /// </summary>
        [DataMember]
        public string Udf1
        {
            get { return this._udf1; }
            set { this._udf1 = value; }
        }

        [DataMember]
        public string Udf2
        {
            get { return this._udf2; }
            set { this._udf2 = value; }
        }

        [DataMember]
        public string Udf3
        {
            get { return this._udf3; }
            set { this._udf3 = value; }
        }

        [DataMember]
        public string Udf4
        {
            get { return this._udf4; }
            set { this._udf4 = value; }
        }

        [DataMember]
        public string Udf5
        {
            get { return this._udf5; }
            set { this._udf5 = value; }
        }

        [DataMember]
        public string Udf6
        {
            get { return this._udf6; }
            set { this._udf6 = value; }
        }

        [DataMember]
        public string Udf7
        {
            get { return this._udf7; }
            set { this._udf7 = value; }
        }

        [DataMember]
        public string Udf8
        {
            get { return this._udf8; }
            set { this._udf8 = value; }
        }

        [DataMember]
        public string Udf9
        {
            get { return this._udf9; }
            set { this._udf9 = value; }
        }

        [DataMember]
        public string Udf10
        {
            get { return this._udf10; }
            set { this._udf10 = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }

        /// <summary>
        /// The setter stores the caller's array reference as is, so changes made to that array
        /// afterwards are visible through Ts.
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
        /// Gives an object with every field at its default. Deserialization does not go through
        /// this constructor or the other one, so code added to either would not run for
        /// deserialized copies.
        /// </summary>
        public SkuClassInfo() { }

        /// <summary>
        /// Assigns all twenty-two arguments through the setters in parameter order. Eighteen of
        /// them are strings, so a shifted argument, for example udf3 passed where udf2 belongs,
        /// still compiles and lands in the wrong property.
        /// </summary>
        public SkuClassInfo(
                int rowid,
                string wh_id,
                string owner_id,
                string sku_class_id,
                string descr,
                string descr2,
                string udf1,
                string udf2,
                string udf3,
                string udf4,
                string udf5,
                string udf6,
                string udf7,
                string udf8,
                string udf9,
                string udf10,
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
		    this.OwnerID = owner_id;
		    this.SkuClassID = sku_class_id;
		    this.Descr = descr;
		    this.Descr2 = descr2;
		    this.Udf1 = udf1;
		    this.Udf2 = udf2;
		    this.Udf3 = udf3;
		    this.Udf4 = udf4;
		    this.Udf5 = udf5;
		    this.Udf6 = udf6;
		    this.Udf7 = udf7;
		    this.Udf8 = udf8;
		    this.Udf9 = udf9;
		    this.Udf10 = udf10;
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
