/*
 * Links a user to a warehouse database entry through a default flag, a Ts byte array and audit
 * fields. It is a DataContract object whose nine properties are all DataMember get/set wrappers.
 * It is filled by the nine-argument constructor or by setters after the empty one, and neither
 * path checks its input.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class UserWhInfo
    {
        #region Field


        private int _rowid;
        private string _user_id;
        private string _wh_db_id;
        /// <summary>
        /// IsDefault is a string, so nothing in this class limits it to a fixed set of values.
        /// Nothing here keeps only one row per user marked as default either.
        /// </summary>
        private string _is_default;
        /// <summary>
        /// The setter keeps the caller's array reference, so a later change to that array is
        /// visible through Ts.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        #endregion

        #region Constructor

        public UserWhInfo()
        {
        }

        /// <summary>
        /// Maps arguments to properties in declaration order. Five of the nine parameters are
        /// strings, so two of those passed in the wrong position still compile.
        /// </summary>
        public UserWhInfo(int rowid, string user_id, string wh_db_id, string is_default, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.UserID = user_id;
            this.WhDbID = wh_db_id;
            this.IsDefault = is_default;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }

        #endregion

        #region Public Properity

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }
        [DataMember]
        public string UserID
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        [DataMember]
        public string WhDbID
        {
            get { return _wh_db_id; }
            set { _wh_db_id = value; }
        }
        [DataMember]
        public string IsDefault
        {
            get { return _is_default; }
            set { _is_default = value; }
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

        #endregion
    }
}
