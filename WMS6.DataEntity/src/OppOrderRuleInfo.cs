/*
 * Represents an OPP order rule header together with its detail lines as one serializable graph, so
 * serializing the header also carries every line in OppOrderRuleDetailInfos. Like the other
 * entities, it only stores values and applies no validation or defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the OPP_ORDER_RULE table with its lines.
    /// </summary>
    [DataContract]
    public class OppOrderRuleInfo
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
        /// The list is null until assigned. Callers must create it before adding lines and
        /// null-check it before iterating. Each line's OppOrderRuleID is not synchronized with this
        /// header's key.
        /// </summary>
        private List<OppOrderRuleDetailInfo> opp_order_rule_detail_infos;
        [DataMember]
        public List<OppOrderRuleDetailInfo> OppOrderRuleDetailInfos
        {
            get { return opp_order_rule_detail_infos; }
            set { this.opp_order_rule_detail_infos = value; }
        }

        private string opp_order_rule_id;
        [DataMember]
        public string OppOrderRuleID
        {
            get { return opp_order_rule_id; }
            set { this.opp_order_rule_id = value; }
        }

        /// <summary>
        /// SystemCreated and IsActive are strings, not bools, so any text including null is
        /// accepted; the code reading them sets the allowed values.
        /// </summary>
        private string system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { this.system_created = value; }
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
