/*
 * Holds one cycle-count criteria record as a DataContract: an identifier, a quantity threshold,
 * two string flags and creator and updater names. Its properties pass values straight to their
 * private fields.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CYCLE_COUNT_CRITERIA table.
    /// </summary>
    [DataContract]
    public class CycleCountCriteriaInfo
    {
        private string cc_criteria_id;
        [DataMember]
        public string CcCriteriaID
        {
            get { return cc_criteria_id; }
            set { this.cc_criteria_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// QtyLessThan is a decimal that defaults to 0 when unset, and the class does not reject
        /// negative thresholds.
        /// </summary>
        private decimal qty_less_than;
        [DataMember]
        public decimal QtyLessThan
        {
            get { return qty_less_than; }
            set { this.qty_less_than = value; }
        }

        /// <summary>
        /// RequestOnly and ShowQty are strings, not bools, so the class accepts any text in them.
        /// This record has no created or updated date.
        /// </summary>
        private string request_only;
        [DataMember]
        public string RequestOnly
        {
            get { return request_only; }
            set { this.request_only = value; }
        }

        private string show_qty;
        [DataMember]
        public string ShowQty
        {
            get { return show_qty; }
            set { this.show_qty = value; }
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
