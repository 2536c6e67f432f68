/*
 * Carries a task rule header and its detail lines as one data-contract object, each property
 * serialized through its [DataMember] attribute. The header holds a description, an active flag
 * kept as a string, and audit fields. The lines sit in a list property, with no logic tying them
 * to the header.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the TASK_RULE table with its lines.
    /// </summary>
    [DataContract]
    public class TaskRuleInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// The list property has the singular name TaskRuleDetailInfo, which is also its serialized
        /// member name. It is null until assigned, and deserialization runs no initializer, so
        /// readers must handle null.
        /// </summary>
        private List<TaskRuleDetailInfo> task_rule_detail_info;
        [DataMember]
        public List<TaskRuleDetailInfo> TaskRuleDetailInfo
        {
            get { return task_rule_detail_info; }
            set { this.task_rule_detail_info = value; }
        }

        private string task_rule_id;
        [DataMember]
        public string TaskRuleID
        {
            get { return task_rule_id; }
            set { this.task_rule_id = value; }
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
