/*
 * Carries department query conditions across a data-contract boundary, and each property is
 * serialized as a DataMember holding plain text.
 */
using System.Runtime.Serialization;

namespace WMS6.Common
{
    /// <summary>
    /// Query conditions for departments: each member holds an operator and a value.
    /// </summary>
    [DataContract]
    public class DepartmentQuerEntity
    {
        [DataMember] public string DepartmentID { get; set; }
        [DataMember] public string Descr { get; set; }
        [DataMember] public string DPAddress { get; set; }
        [DataMember] public string DPContact { get; set; }
        [DataMember] public string DPContactPhone { get; set; }
        [DataMember] public string DPFax { get; set; }
        [DataMember] public string DPPhone { get; set; }
        [DataMember] public string ParentDpID { get; set; }
        [DataMember] public string IsActive { get; set; }
        [DataMember] public string Remark { get; set; }
        [DataMember] public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedDate is a string, not a DateTime, so a date condition is passed as text.
        /// </summary>
        [DataMember] public string CreatedDate { get; set; }
    }
}
