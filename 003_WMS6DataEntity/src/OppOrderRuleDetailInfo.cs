using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of the OPP_ORDER_RULE_DETAIL table.
    /// </summary>
    [DataContract]
    public class OppOrderRuleDetailInfo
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

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string opp_order_rule_id;
        [DataMember]
        public string OppOrderRuleID
        {
            get { return opp_order_rule_id; }
            set { this.opp_order_rule_id = value; }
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
