/*
 * Links one role to one function as a data contract with four string properties, each a
 * pass-through to its private field. Unlike the other entities here that carry CreatedBy, it
 * records who created and updated the link but holds no created or updated dates.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A function granted to a role.
    /// </summary>
    [DataContract]
    public class RoleFunctionInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string function_id;
        [DataMember]
        public string FunctionID
        {
            get { return function_id; }
            set { this.function_id = value; }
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
    }
}
