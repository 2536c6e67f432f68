/*
 * Holds a preallocation rule header and its lines as one data contract, with the lines in
 * PreallocateRuleDetailInfos so that a single serialized object carries the whole rule. Its
 * properties are plain get/set wrappers, and only the [DataMember] ones are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A preallocation rule with its lines.
    /// </summary>
    [DataContract]
    public class PreallocateRuleInfo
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

        /// <summary>
        /// IsActive is a string, not a bool, and the class puts no limit on its values.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// The list starts null, so assign one before adding lines. It is also null after
        /// deserializing a message that omits this member, because DataContractSerializer skips
        /// constructors and field initializers.
        /// </summary>
        private List<PreallocateRuleDetailInfo> preallocate_rule_detail_infos;
        [DataMember]
        public List<PreallocateRuleDetailInfo> PreallocateRuleDetailInfos
        {
            get { return preallocate_rule_detail_infos; }
            set { this.preallocate_rule_detail_infos = value; }
        }

        private string preallocate_rule_id;
        [DataMember]
        public string PreallocateRuleID
        {
            get { return preallocate_rule_id; }
            set { this.preallocate_rule_id = value; }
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
