/*
 * Links one role to one operation as a data contract with four string pass-through properties,
 * shaped like RoleFunctionInfo but with OperationID in place of FunctionID. It keeps CreatedBy and
 * UpdatedBy without matching dates, and nothing here stops the same role and operation pair from
 * appearing in two instances.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An operation granted to a role.
    /// </summary>
    [DataContract]
    public class RoleOperationInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string operation_id;
        [DataMember]
        public string OperationID
        {
            get { return operation_id; }
            set { this.operation_id = value; }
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
