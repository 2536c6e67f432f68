/*
 * Serializes a login log row that holds only who created it and who last updated it, each as a
 * plain string property with no checks and no dates.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A login log row.
    /// </summary>
    [DataContract]
    public class SysLoginLogInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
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
