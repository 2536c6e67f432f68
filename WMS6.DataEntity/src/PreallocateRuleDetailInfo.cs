/*
 * Holds one detail line of a preallocate rule as a data contract of seventeen properties, each a
 * plain wrapper over a private field. Objects come either from the empty constructor and are
 * filled later through setters, or from the positional constructor, which passes each argument to
 * its setter. Description fields sit beside the IDs they describe, and nothing here keeps the two
 * consistent.
 */
namespace WMS6.DataEntity {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The properties, not the fields, are the serialized members, matched by name, so the field
    /// declaration order has no effect on the serialized form.
    /// </summary>
    [DataContract()]
    public class PreallocateRuleDetailInfo {
        private int rowID;
        private string whID;
        private string preallocateRuleID;
        /// <summary>
        /// An int with no range check; it stays zero when the object is built empty.
        /// </summary>
        private int lineID;
        private string uomDescr;
        private string preallocateStrategy;
        private string descr;
        private string strategyDescr;
        private string uomID;
        private string preallocatePickCode;
        /// <summary>
        /// Held as an opaque string; this class neither parses nor validates its contents.
        /// </summary>
        private string pickCodeSql;
        /// <summary>
        /// Kept as free text rather than a Boolean, and its values are not checked here.
        /// </summary>
        private string isActive;
        private byte[] ts;
        private string createdBy;
        private DateTime createdDate;
        private string updatedBy;
        private DateTime updatedDate;

        [DataMember()]
        public int RowID {
            get => this.rowID;
            set => this.rowID = value;
        }

        [DataMember()]
        public string WhID {
            get => this.whID;
            set => this.whID = value;
        }

        [DataMember()]
        public string PreallocateRuleID {
            get => this.preallocateRuleID;
            set => this.preallocateRuleID = value;
        }

        [DataMember()]
        public int LineID {
            get => this.lineID;
            set => this.lineID = value;
        }

        [DataMember()]
        public string UomDescr {
            get => this.uomDescr;
            set => this.uomDescr = value;
        }

        [DataMember()]
        public string PreallocateStrategy {
            get => this.preallocateStrategy;
            set => this.preallocateStrategy = value;
        }

        [DataMember()]
        public string Descr {
            get => this.descr;
            set => this.descr = value;
        }

        [DataMember()]
        public string StrategyDescr {
            get => this.strategyDescr;
            set => this.strategyDescr = value;
        }

        [DataMember()]
        public string UomID {
            get => this.uomID;
            set => this.uomID = value;
        }

        [DataMember()]
        public string PreallocatePickCode {
            get => this.preallocatePickCode;
            set => this.preallocatePickCode = value;
        }

        [DataMember()]
        public string PickCodeSql {
            get => this.pickCodeSql;
            set => this.pickCodeSql = value;
        }

        [DataMember()]
        public string IsActive {
            get => this.isActive;
            set => this.isActive = value;
        }

        [DataMember()]
        public byte[] Ts {
            get => this.ts;
            set => this.ts = value;
        }

        [DataMember()]
        public string CreatedBy {
            get => this.createdBy;
            set => this.createdBy = value;
        }

        [DataMember()]
        public DateTime CreatedDate {
            get => this.createdDate;
            set => this.createdDate = value;
        }

        [DataMember()]
        public string UpdatedBy {
            get => this.updatedBy;
            set => this.updatedBy = value;
        }

        [DataMember()]
        public DateTime UpdatedDate {
            get => this.updatedDate;
            set => this.updatedDate = value;
        }

        /// <summary>
        /// Leaves strings and ts null, RowID and LineID zero and both dates at DateTime.MinValue;
        /// DataContractSerializer does not run this constructor when deserializing.
        /// </summary>
        public PreallocateRuleDetailInfo() {
        }

        /// <summary>
        /// Parameter order differs from the field order: the strategy and description arguments
        /// come before uom_id and uom_descr, so positional callers must follow this list, not the
        /// field list. The parameter stragety_descr is the one that fills StrategyDescr.
        /// </summary>
        public PreallocateRuleDetailInfo(
                int rowid, 
                string wh_id, 
                string preallocate_rule_id, 
                int line_id, 
                string preallocate_strategy, 
                string descr, 
                string stragety_descr, 
                string uom_id, 
                string uom_descr, 
                string preallocate_pick_code, 
                string pick_code_sql, 
                string is_active, 
                byte[] ts, 
                string created_by, 
                DateTime created_date, 
                string updated_by, 
                DateTime updated_date) {
            // Each argument is stored exactly as passed, including the ts array reference, which
            // is shared with the caller rather than copied.
            RowID = rowid;
            WhID = wh_id;
            PreallocateRuleID = preallocate_rule_id;
            LineID = line_id;
            PreallocateStrategy = preallocate_strategy;
            Descr = descr;
            StrategyDescr = stragety_descr;
            UomID = uom_id;
            UomDescr = uom_descr;
            PreallocatePickCode = preallocate_pick_code;
            PickCodeSql = pick_code_sql;
            IsActive = is_active;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
