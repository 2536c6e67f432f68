/*
 * Records one role held by a user as a data contract made of a RoleID plus created and updated
 * stamps. It carries no user identifier of its own, so the owning user comes from the object that
 * holds the list, such as UserMstInfo.UserRoleInfos.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A role given to a user.
    /// </summary>
    [DataContract]
    public class UserRoleInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Non-nullable stamps; unset values read as DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string role_id;
        [DataMember]
        public string RoleID
        {
            get { return role_id; }
            set { this.role_id = value; }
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
    }
}
