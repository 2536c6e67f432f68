/*
 * Describes a cycle-count class as a DataContract: its identifier, an interval in days, four
 * variance limits, an active flag and audit fields. Each property only reads or writes its private
 * field. No member checks ranges or relates the limits to one another.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CYCLE_COUNT_CLASS table.
    /// </summary>
    [DataContract]
    public class CycleCountClassInfo
    {
        private string class_id;
        [DataMember]
        public string ClassID
        {
            get { return class_id; }
            set { this.class_id = value; }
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
        /// CycleDays is an int that defaults to 0, and the class accepts zero or negative values
        /// without complaint.
        /// </summary>
        private int cycle_days;
        [DataMember]
        public int CycleDays
        {
            get { return cycle_days; }
            set { this.cycle_days = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// The four variance members are decimals that default to 0. The negative side has a count
        /// limit and a value limit, while the positive side has a quantity limit and a value limit.
        /// Each is stored as given, with no sign forced onto it.
        /// </summary>
        private decimal neg_cnt_variance;
        [DataMember]
        public decimal NegCntVariance
        {
            get { return neg_cnt_variance; }
            set { this.neg_cnt_variance = value; }
        }

        private decimal neg_value_variance;
        [DataMember]
        public decimal NegValueVariance
        {
            get { return neg_value_variance; }
            set { this.neg_value_variance = value; }
        }

        private decimal pos_qty_variance;
        [DataMember]
        public decimal PosQtyVariance
        {
            get { return pos_qty_variance; }
            set { this.pos_qty_variance = value; }
        }

        private decimal pos_value_variance;
        [DataMember]
        public decimal PosValueVariance
        {
            get { return pos_value_variance; }
            set { this.pos_value_variance = value; }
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
