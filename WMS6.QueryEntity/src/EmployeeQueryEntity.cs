using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Employee query conditions
    /// </summary>
    [DataContract]
    public class EmployeeQueryEntity : BaseQuery
    {
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }

        /// <summary>
        /// Employee ID
        /// </summary>
        [DataMember]
        public string EmployeeID { get; set; }

        /// <summary>
        /// Employee Name
        /// </summary>
        [DataMember]
        public string EmployeeName { get; set; }

        /// <summary>
        /// Sex
        /// </summary>
        [DataMember]
        public string Sex { get; set; }

        /// <summary>
        /// Position
        /// </summary>
        [DataMember]
        public string Position { get; set; }

        /// <summary>
        /// Department ID
        /// </summary>
        [DataMember]
        public string DepartmentID { get; set; }

        /// <summary>
        /// Mobile Phone
        /// </summary>
        [DataMember]
        public string MobilePhone { get; set; }

        /// <summary>
        /// Entrant Date
        /// </summary>
        [DataMember]
        public string EntrantDate { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public string CreatedDate { get; set; }
    }
}
