/*
 * Holds one allocation rule detail line for transfer through DataContractSerializer. Each
 * [DataMember] property reads and writes its own private field with no checks, so the object is a
 * pass-through container. Unset strings stay null, LineID stays 0 and the two dates stay
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ALLOCATE_RULE_DETAIL table.
    /// </summary>
    [DataContract]
    public class AllocateRuleDetailInfo
    {
        private string allocate_rule_id;
        [DataMember]
        public string AllocateRuleID
        {
            get { return allocate_rule_id; }
            set { this.allocate_rule_id = value; }
        }

        private string allocate_strategy;
        [DataMember]
        public string AllocateStrategy
        {
            get { return allocate_strategy; }
            set { this.allocate_strategy = value; }
        }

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

        /// <summary>
        /// The active flag is a string, not a bool; this class accepts any text and does not map it
        /// to true or false.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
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
