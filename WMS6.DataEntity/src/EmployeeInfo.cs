/*
 * Holds one employee record for a warehouse so it can pass through data-contract serialization:
 * identifiers, personal and job details, an active flag, the Ts byte array and audit fields. Every
 * property is a plain auto-property with no validation. The sixteen-argument constructor copies
 * its arguments straight into them in declaration order. The parameterless constructor leaves
 * strings and Ts null and the DateTime members at DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class EmployeeInfo
    {
        /// <summary>
        /// RowID
        /// </summary>
        [DataMember]
        public Int32 RowID { get; set; }
        
        /// <summary>
        /// WH ID
        /// </summary>
        [DataMember]
        public String WhID { get; set; }
        
        /// <summary>
        /// EmployeeID
        /// </summary>
        [DataMember]
        public String EmployeeID { get; set; }

        /// <summary>
        /// EmployeeName
        /// </summary>
        [DataMember]
        public String EmployeeName { get; set; }

        /// <summary>
        /// Sex
        /// </summary>
        [DataMember]
        public String Sex { get; set; }
        
        /// <summary>
        /// Position
        /// </summary>
        [DataMember]
        public String Position { get; set; }
        
        /// <summary>
        /// DepartmentID
        /// </summary>
        [DataMember]
        public String DepartmentID { get; set; }

        /// <summary>
        /// MobilePhone
        /// </summary>
        [DataMember]
        public String MobilePhone { get; set; }

        /// <summary>
        /// EntrantDate
        /// </summary>
        [DataMember]
        public String EntrantDate { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public String Remark { get; set; }

        /// <summary>
        /// IsActive
        /// </summary>
        [DataMember]
        public String IsActive { get; set; }

        /// <summary>
        /// ts
        /// </summary>
        [DataMember]
        public byte[] Ts { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public String CreatedBy { get; set; }
        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Updated By
        /// </summary>
        [DataMember]
        public String UpdatedBy { get; set; }
        /// <summary>
        /// Updated Date
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }

        /// <summary>
        /// 空構造
        /// </summary>
        public EmployeeInfo()
        { }

        /// <summary>
        /// Most parameters are strings matched only by position, so swapping two, such as
        /// mobilephone and entrantdate, still compiles but stores values in the wrong members. The
        /// deparmentID parameter feeds DepartmentID.
        /// </summary>
        public EmployeeInfo(Int32 rowid, String wh_id, String employeeID, String employeename, String sex, String position, String deparmentID, String mobilephone, String entrantdate, String remark, String is_active, byte[] ts, 
            String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            EmployeeID = employeeID;
            EmployeeName = employeename;
            Sex = sex;
            Position = position;
            DepartmentID = deparmentID;
            MobilePhone = mobilephone;
            // EntrantDate is a string, unlike the DateTime audit dates, so it is stored in
            // whatever format the caller supplies and is never parsed.
            EntrantDate = entrantdate;
            Remark = remark;
            IsActive = is_active;
            // Ts keeps a reference to the caller's array, not a copy.
            Ts = ts;
            CreatedBy = created_by;
            // CreatedDate and UpdatedDate are non-nullable DateTime values, so a missing date must
            // arrive here as some concrete value such as DateTime.MinValue.
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
