/*
 * Holds one line of an OPP order rule as a serializable record: an active flag, a strategy, an
 * order-type text, a priority pair, and two start/end pairs of day counts. The class only stores
 * these values, and the code that reads them decides how they are applied. Lines are gathered in
 * OppOrderRuleInfo.OppOrderRuleDetailInfos and point back to their rule through OppOrderRuleID.
 */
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

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LineID stays 0 until set, and nothing here checks that it is unique within its rule.
        /// </summary>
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

        private string opp_order_strategy;
        [DataMember]
        public string OppOrderStrategy
        {
            get { return opp_order_strategy; }
            set { this.opp_order_strategy = value; }
        }

        /// <summary>
        /// The four day-count members are plain ints that default to 0 and have no range checks.
        /// Nothing requires a start value to be below its end value or either one to be
        /// non-negative.
        /// </summary>
        private int order_date_end_days;
        [DataMember]
        public int OrderDateEndDays
        {
            get { return order_date_end_days; }
            set { this.order_date_end_days = value; }
        }

        private int order_date_start_days;
        [DataMember]
        public int OrderDateStartDays
        {
            get { return order_date_start_days; }
            set { this.order_date_start_days = value; }
        }

        /// <summary>
        /// OrderTypeInclude is a single string, not a list, so any multi-value content must be
        /// encoded in the text and split out by its readers.
        /// </summary>
        private string order_type_include;
        [DataMember]
        public string OrderTypeInclude
        {
            get { return order_type_include; }
            set { this.order_type_include = value; }
        }

        /// <summary>
        /// PriorityFrom and PriorityTo are strings, so comparing them directly is textual:
        /// ordinally "10" sorts before "9", and a numeric range check must parse them first.
        /// </summary>
        private string priority_from;
        [DataMember]
        public string PriorityFrom
        {
            get { return priority_from; }
            set { this.priority_from = value; }
        }

        private string priority_to;
        [DataMember]
        public string PriorityTo
        {
            get { return priority_to; }
            set { this.priority_to = value; }
        }

        private int req_ship_date_end_days;
        [DataMember]
        public int ReqShipDateEndDays
        {
            get { return req_ship_date_end_days; }
            set { this.req_ship_date_end_days = value; }
        }

        private int req_ship_date_start_days;
        [DataMember]
        public int ReqShipDateStartDays
        {
            get { return req_ship_date_start_days; }
            set { this.req_ship_date_start_days = value; }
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
