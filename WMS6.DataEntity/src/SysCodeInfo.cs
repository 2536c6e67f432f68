/*
 * Carries one system-code record as a data contract: a row id, a warehouse id, the code type, a
 * description, a system-created marker, audit names and timestamps, and a list of detail entries.
 * Instances are filled either field by field through the properties or all at once through the
 * positional constructor. Only members marked DataMember cross the serializer, so the private
 * fields travel only through their properties.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace WMS6.DataEntity
{
    [DataContract]
    public class SysCodeInfo
    {
        /// <summary>
        /// Leaves every field at its default: strings and the detail list are null, the row id is
        /// 0, and both dates are DateTime.MinValue.
        /// </summary>
        public SysCodeInfo() { } 
        /// <summary>
        /// Arguments are matched by position, and seven of the nine are strings, so swapping two
        /// adjacent string arguments still compiles and silently stores values in the wrong
        /// properties.
        /// </summary>
        public SysCodeInfo(
                                    int rowid,
                                    string wh_id,
                                    string sys_code_type,
                                    string description,
                                    string system_created,
                                    string created_by,
                                    System.DateTime created_date,
                                    string updated_by,
                                    System.DateTime updated_date)
        {
            // Assigns through the properties rather than the fields, so any logic later added to a
            // setter also runs during construction.
            this.RowID = rowid;
            this.WhID = wh_id;
            this.SysCodeType = sys_code_type;
            this.Description = description;
            this.SystemCreated = system_created;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }

        #region Properties

        int rowid;
        string wh_id;
        string sys_code_type;
        string description;
        string system_created;
        string created_by;
        System.DateTime created_date;
        string updated_by;
        System.DateTime updated_date;
        /// <summary>
        /// No constructor assigns this list, so it stays null until a caller sets
        /// SysCodeDetailInfo; code that reads it must handle null.
        /// </summary>
        List<SysCodeDetailInfo> lstSysCodeDetailInfo;

        [DataMember]
        public int RowID
        {
            get { return rowid; }
            set { rowid = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { wh_id = value; }
        }

        [DataMember]
        public string SysCodeType
        {
            get { return sys_code_type; }
            set { sys_code_type = value; }
        }

        [DataMember]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { system_created = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { created_by = value; }
        }

        [DataMember]
        public System.DateTime CreatedDate
        {
            get { return created_date; }
            set { created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { updated_by = value; }
        }

        [DataMember]
        public System.DateTime UpdatedDate
        {
            get { return updated_date; }
            set { updated_date = value; }
        }

        /// <summary>
        /// The serialized member name is taken from the property name, so renaming it changes the
        /// contract that both sides of a serialization must share.
        /// </summary>
        [DataMember]
        public List<SysCodeDetailInfo> SysCodeDetailInfo
        {
            get { return lstSysCodeDetailInfo; }
            set { lstSysCodeDetailInfo = value; }
        }
        #endregion Properties
    }
}
