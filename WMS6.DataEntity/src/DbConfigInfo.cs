/*
 * Holds one database configuration entry as a DataContract: a numeric id, a name and description,
 * login credentials, two string flags and audit fields. Every property is a plain pass-through to
 * its private field. All of them, including DbLoginPasswd, are DataMember properties, so the
 * password is serialized as an ordinary string like the rest.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DB_CONFIG table.
    /// </summary>
    [DataContract]
    public class DbConfigInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string db_login_id;
        [DataMember]
        public string DbLoginID
        {
            get { return db_login_id; }
            set { this.db_login_id = value; }
        }

        private string db_login_passwd;
        [DataMember]
        public string DbLoginPasswd
        {
            get { return db_login_passwd; }
            set { this.db_login_passwd = value; }
        }

        /// <summary>
        /// IsDefault and IsGlobal are strings, not bools, and the class places no rule on how many
        /// entries may carry either flag.
        /// </summary>
        private string is_default;
        [DataMember]
        public string IsDefault
        {
            get { return is_default; }
            set { this.is_default = value; }
        }

        private string is_global;
        [DataMember]
        public string IsGlobal
        {
            get { return is_global; }
            set { this.is_global = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string wh_db_desc;
        [DataMember]
        public string WhDbDesc
        {
            get { return wh_db_desc; }
            set { this.wh_db_desc = value; }
        }

        /// <summary>
        /// WhDbID is an int that defaults to 0, while WhDbName and WhDbDesc are free-text strings;
        /// the class does not tie the id to the name.
        /// </summary>
        private int wh_db_id;
        [DataMember]
        public int WhDbID
        {
            get { return wh_db_id; }
            set { this.wh_db_id = value; }
        }

        private string wh_db_name;
        [DataMember]
        public string WhDbName
        {
            get { return wh_db_name; }
            set { this.wh_db_name = value; }
        }
    }
}
