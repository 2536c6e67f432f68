/*
 * Links one user to one owner as a data contract row, with an IsDefault flag and audit stamps.
 * Every member is a plain DataMember property with no checks, so values round-trip exactly as set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An owner that a user may work for.
    /// </summary>
    [DataContract]
    public class UserOwnerInfo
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

        /// <summary>
        /// A string flag; whether only one owner per user may be the default is not enforced here.
        /// </summary>
        private string is_default;
        [DataMember]
        public string IsDefault
        {
            get { return is_default; }
            set { this.is_default = value; }
        }

        /// <summary>
        /// OwnerID and UserID together name the link. Neither is checked for null or empty, so an
        /// incomplete row serializes without error.
        /// </summary>
        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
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

        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }
    }
}
