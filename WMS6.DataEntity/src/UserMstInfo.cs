/*
 * Carries one user's master record as a data contract. It holds contact and address details, the
 * current warehouse and its description, owner and customer values, several text flags, a user
 * limit and the list of the user's roles. Each value sits in a private field behind a get/set
 * property marked DataMember, so it serializes under the property name. DataContractSerializer
 * orders members alphabetically by default, and the fields here are declared in that same order.
 * Nothing in the class validates the values or ties them to each other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A user with roles and current warehouse.
    /// </summary>
    [DataContract]
    public class UserMstInfo
    {
        private string city;
        [DataMember]
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        private string country;
        [DataMember]
        public string Country
        {
            get { return country; }
            set { this.country = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Non-nullable, like UpdatedDate, so an unset stamp reads as DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// CurrentWH and WhDbDesc are separate members, and the class does not keep them in step;
        /// setting one leaves the other as it was.
        /// </summary>
        private string current_wh;
        [DataMember]
        public string CurrentWH
        {
            get { return current_wh; }
            set { this.current_wh = value; }
        }

        /// <summary>
        /// CustomerID and OwnerID hold a single customer and owner on the master record; nothing
        /// here checks them against any list of allowed customers or owners.
        /// </summary>
        private string customer_id;
        [DataMember]
        public string CustomerID
        {
            get { return customer_id; }
            set { this.customer_id = value; }
        }

        private string department;
        [DataMember]
        public string Department
        {
            get { return department; }
            set { this.department = value; }
        }

        private string email;
        [DataMember]
        public string Email
        {
            get { return email; }
            set { this.email = value; }
        }

        private string fax;
        [DataMember]
        public string Fax
        {
            get { return fax; }
            set { this.fax = value; }
        }

        /// <summary>
        /// IsGlobal, IsPremissionsFunctionID and IsWhUser are strings, not bools, so their values
        /// pass through as text for other code to read. Their property names are part of the
        /// serialized contract and must be kept exactly.
        /// </summary>
        private string is_global;
        [DataMember]
        public string IsGlobal
        {
            get { return is_global; }
            set { this.is_global = value; }
        }

        private string is_premissions_function_id;
        [DataMember]
        public string IsPremissionsFunctionID
        {
            get { return is_premissions_function_id; }
            set { this.is_premissions_function_id = value; }
        }

        private string is_wh_user;
        [DataMember]
        public string IsWhUser
        {
            get { return is_wh_user; }
            set { this.is_wh_user = value; }
        }

        /// <summary>
        /// An int with no bound checks, so an unset value is 0 and negative numbers are accepted as
        /// given.
        /// </summary>
        private int max_users;
        [DataMember]
        public int MaxUsers
        {
            get { return max_users; }
            set { this.max_users = value; }
        }

        private string mobile;
        [DataMember]
        public string Mobile
        {
            get { return mobile; }
            set { this.mobile = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string passwd;
        [DataMember]
        public string Passwd
        {
            get { return passwd; }
            set { this.passwd = value; }
        }

        private string phone;
        [DataMember]
        public string Phone
        {
            get { return phone; }
            set { this.phone = value; }
        }

        private string state;
        [DataMember]
        public string State
        {
            get { return state; }
            set { this.state = value; }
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

        private string user_name;
        [DataMember]
        public string UserName
        {
            get { return user_name; }
            set { this.user_name = value; }
        }

        /// <summary>
        /// Null until assigned, including after deserializing a payload without roles, since no
        /// initializer runs; iterate only after a null check.
        /// </summary>
        private List<UserRoleInfo> user_role_infos;
        [DataMember]
        public List<UserRoleInfo> UserRoleInfos
        {
            get { return user_role_infos; }
            set { this.user_role_infos = value; }
        }

        private string wh_db_desc;
        [DataMember]
        public string WhDbDesc
        {
            get { return wh_db_desc; }
            set { this.wh_db_desc = value; }
        }

        private string zip;
        [DataMember]
        public string Zip
        {
            get { return zip; }
            set { this.zip = value; }
        }
    }
}
