/*
 * Holds one subject record, with warehouse key, id, name, remark, flags and audit fields, as a
 * data object for DataContractSerializer. Properties map one-to-one onto private fields with no
 * logic between them, so the object keeps exactly the values it was given. It is filled through
 * the setters, the full constructor or the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only the [DataMember] properties are serialized, in alphabetical order since none sets
    /// Order. Their names serve as the contract names.
    /// </summary>
    [DataContract]
    public class SubjectInfo
    {
        #region private variables 
        private int _row_id;
	    private string _wh_id;
	    private string _subject_id;
	    private string _subject_name;
	    private string _remark;
	    private byte[] _ts;
	    private string _is_active;
	    private string _system_created;
	    private string _created_by;
	    private DateTime _created_date;
	    private string _updated_by;
	    private DateTime _updated_date;

       #endregion

        #region public properties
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
        public string SubjectID
        {
            get { return this._subject_id; }
            set { this._subject_id = value; }
        }

        [DataMember]
        public string SubjectName
        {
            get { return this._subject_name; }
            set { this._subject_name = value; }
        }

        [DataMember]
        public string Remark
        {
            get { return this._remark; }
            set { this._remark = value; }
        }

        /// <summary>
        /// The setter keeps the given array reference, so outside changes to that array also change
        /// Ts.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get { return this._ts; }
            set { this._ts = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return this._is_active; }
            set { this._is_active = value; }
        }

        [DataMember]
        public string SystemCreated
        {
            get { return this._system_created; }
            set { this._system_created = value; }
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
        /// Leaves strings and Ts null, RowID 0 and both dates DateTime.MinValue. The serializer
        /// skips constructors when it rebuilds an object.
        /// </summary>
        public SubjectInfo() { }

        /// <summary>
        /// Parameters follow field order, which here puts ts before is_active and system_created.
        /// In the other entity classes shown, is_active comes before ts. Because ts is a byte array
        /// and is_active a string, a call written in the other order fails to compile rather than
        /// mixing them up. Swapping two neighbouring strings such as subject_id and subject_name
        /// compiles silently.
        /// </summary>
        public SubjectInfo(
                int rowid,
                string wh_id,
                string subject_id,
                string subject_name,
                string remark,
                byte[] ts,
                string is_active,
                string system_created,
                string created_by,
                DateTime created_date,
                string updated_by,
                DateTime updated_date
            )
        {
            this.RowID = rowid;
		    this.WhID = wh_id;
		    this.SubjectID = subject_id;
		    this.SubjectName = subject_name;
		    this.Remark = remark;
		    this.Ts = ts;
		    this.IsActive = is_active;
		    this.SystemCreated = system_created;
		    this.CreatedBy = created_by;
		    this.CreatedDate = created_date;
		    this.UpdatedBy = updated_by;
		    this.UpdatedDate = updated_date;

        }


        #endregion
    }
}
