/*
 * Carries one role record as a data contract: row number, role identifier and name, active and
 * system-created flags, a byte array Ts and the created/updated audit pairs. Unlike the other
 * entities beside it, it is declared in the WMS6.QueryEntity namespace, so callers need that
 * namespace imported. It has no warehouse field, so a role is not tied to a warehouse here. Values
 * come in through plain properties or the ten-argument constructor.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 角色信息
    /// </summary>
    [DataContract]
    public class RoleInfo
    {
        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }
        /// <summary>
        /// 角色ID
        /// </summary>
        [DataMember]
        public string RoleID
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        /// <summary>
        /// 角色名称
        /// </summary>
        [DataMember]
        public string RoleName
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        /// <summary>
        /// IsActive and SystemCreated are free strings; the class neither validates them nor
        /// derives one from the other.
        /// </summary>
        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
        }
        [DataMember]
        public string SystemCreated
        {
            get { return _system_created; }
            set { _system_created = value; }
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
        public System.DateTime CreatedDate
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
        public System.DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        /// <summary>
        /// Leaves RowID at 0, both dates at DateTime.MinValue, and the strings and Ts at null.
        /// </summary>
        public RoleInfo()
        {
        }
        /// <summary>
        /// role_id and role_name are adjacent strings, so passing them in swapped order still
        /// compiles and stores the name as the identifier.
        /// </summary>
        public RoleInfo(int rowid, string role_id, string role_name, string is_active, string system_created, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {
            this.RowID = rowid;
            this.RoleID = role_id;
            this.RoleName = role_name;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
        #region 私有变量
        int _rowID;
        string _role_id;
        string _role_name;
        string _is_active;
        string _system_created;
        byte[] _ts;
        string _created_by;
        System.DateTime _created_date;
        string _updated_by;
        System.DateTime _updated_date;
        #endregion
    }
}
