/*
 * Describes one line of a billing rate as a DataContract: private fields behind public get/set
 * DataMember properties, with no calculation. Whatever applies the rate reads these values. Two
 * band tables are stored flat, each as ten From, ten To and ten Rate decimals, so band n of a
 * table is the triple with suffix n (CucFrom03, CucTo03, CucRate03). Audit fields for creator and
 * updater sit beside the charge fields. The class keeps no rule between members, so bounds, band
 * order and the minimum and maximum are only as consistent as the code that fills them.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a rate: charge mode and unit, fixed rate, minimum and maximum charge, and ten cumulative (Cuc) and ten step (Stc) bands.
    /// </summary>
    [DataContract]
    public class RateDetailInfo
    {
        /// <summary>
        /// BillingEntity and BillingObject are free strings; no list of allowed values is enforced
        /// here.
        /// </summary>
        private string billing_entity;
        [DataMember]
        public string BillingEntity
        {
            get { return billing_entity; }
            set { this.billing_entity = value; }
        }

        private string billing_object;
        [DataMember]
        public string BillingObject
        {
            get { return billing_object; }
            set { this.billing_object = value; }
        }

        /// <summary>
        /// CarryMode, ChargeMode and ChargeUnit are strings, so any text, including null, is
        /// accepted and stored as given.
        /// </summary>
        private string carry_mode;
        [DataMember]
        public string CarryMode
        {
            get { return carry_mode; }
            set { this.carry_mode = value; }
        }

        private string charge_mode;
        [DataMember]
        public string ChargeMode
        {
            get { return charge_mode; }
            set { this.charge_mode = value; }
        }

        /// <summary>
        /// ChargePerUnit sits alongside FixedRate and the band rates. All are independent decimals
        /// that default to 0, so an unset rate reads as zero rather than as absent.
        /// </summary>
        private decimal charge_per_unit;
        [DataMember]
        public decimal ChargePerUnit
        {
            get { return charge_per_unit; }
            set { this.charge_per_unit = value; }
        }

        private string charge_unit;
        [DataMember]
        public string ChargeUnit
        {
            get { return charge_unit; }
            set { this.charge_unit = value; }
        }

        /// <summary>
        /// CreatedBy, CreatedDate, UpdatedBy and UpdatedDate are plain members. Nothing here stamps
        /// them, and an unset date is DateTime.MinValue.
        /// </summary>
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
        /// The ten CucFrom values are separate fields, not an array, so code that walks the bands
        /// must name each one. An eleventh band would need a new field and property, and readers
        /// would have to reference it.
        /// </summary>
        private decimal cuc_from01;
        [DataMember]
        public decimal CucFrom01
        {
            get { return cuc_from01; }
            set { this.cuc_from01 = value; }
        }

        private decimal cuc_from02;
        [DataMember]
        public decimal CucFrom02
        {
            get { return cuc_from02; }
            set { this.cuc_from02 = value; }
        }

        private decimal cuc_from03;
        [DataMember]
        public decimal CucFrom03
        {
            get { return cuc_from03; }
            set { this.cuc_from03 = value; }
        }

        private decimal cuc_from04;
        [DataMember]
        public decimal CucFrom04
        {
            get { return cuc_from04; }
            set { this.cuc_from04 = value; }
        }

        private decimal cuc_from05;
        [DataMember]
        public decimal CucFrom05
        {
            get { return cuc_from05; }
            set { this.cuc_from05 = value; }
        }

        /// <summary>
        /// Bands not in use keep 0 in From, To and Rate. Nothing distinguishes an empty band from
        /// one that really starts and ends at 0.
        /// </summary>
        private decimal cuc_from06;
        [DataMember]
        public decimal CucFrom06
        {
            get { return cuc_from06; }
            set { this.cuc_from06 = value; }
        }

        private decimal cuc_from07;
        [DataMember]
        public decimal CucFrom07
        {
            get { return cuc_from07; }
            set { this.cuc_from07 = value; }
        }

        private decimal cuc_from08;
        [DataMember]
        public decimal CucFrom08
        {
            get { return cuc_from08; }
            set { this.cuc_from08 = value; }
        }

        private decimal cuc_from09;
        [DataMember]
        public decimal CucFrom09
        {
            get { return cuc_from09; }
            set { this.cuc_from09 = value; }
        }

        /// <summary>
        /// CucFrom10 ends the From column. Nothing here checks that CucFrom10 is above CucFrom09 or
        /// that bands do not overlap.
        /// </summary>
        private decimal cuc_from10;
        [DataMember]
        public decimal CucFrom10
        {
            get { return cuc_from10; }
            set { this.cuc_from10 = value; }
        }

        /// <summary>
        /// CucRate01 pairs with CucFrom01 and CucTo01 by suffix only. Because the pairing is just a
        /// naming convention, a band's three values must be set together.
        /// </summary>
        private decimal cuc_rate01;
        [DataMember]
        public decimal CucRate01
        {
            get { return cuc_rate01; }
            set { this.cuc_rate01 = value; }
        }

        private decimal cuc_rate02;
        [DataMember]
        public decimal CucRate02
        {
            get { return cuc_rate02; }
            set { this.cuc_rate02 = value; }
        }

        private decimal cuc_rate03;
        [DataMember]
        public decimal CucRate03
        {
            get { return cuc_rate03; }
            set { this.cuc_rate03 = value; }
        }

        private decimal cuc_rate04;
        [DataMember]
        public decimal CucRate04
        {
            get { return cuc_rate04; }
            set { this.cuc_rate04 = value; }
        }

        private decimal cuc_rate05;
        [DataMember]
        public decimal CucRate05
        {
            get { return cuc_rate05; }
            set { this.cuc_rate05 = value; }
        }

        /// <summary>
        /// For example, CucFrom02 = 100, CucTo02 = 500 and CucRate02 = 0.5 are three independent
        /// assignments. Setting only CucRate02 leaves the bounds at 0.
        /// </summary>
        private decimal cuc_rate06;
        [DataMember]
        public decimal CucRate06
        {
            get { return cuc_rate06; }
            set { this.cuc_rate06 = value; }
        }

        private decimal cuc_rate07;
        [DataMember]
        public decimal CucRate07
        {
            get { return cuc_rate07; }
            set { this.cuc_rate07 = value; }
        }

        private decimal cuc_rate08;
        [DataMember]
        public decimal CucRate08
        {
            get { return cuc_rate08; }
            set { this.cuc_rate08 = value; }
        }

        private decimal cuc_rate09;
        [DataMember]
        public decimal CucRate09
        {
            get { return cuc_rate09; }
            set { this.cuc_rate09 = value; }
        }

        private decimal cuc_rate10;
        [DataMember]
        public decimal CucRate10
        {
            get { return cuc_rate10; }
            set { this.cuc_rate10 = value; }
        }

        /// <summary>
        /// CucTo01 is the upper bound of the first cumulative band. Whether that bound is inclusive
        /// is decided by the code that evaluates the rate, not here.
        /// </summary>
        private decimal cuc_to01;
        [DataMember]
        public decimal CucTo01
        {
            get { return cuc_to01; }
            set { this.cuc_to01 = value; }
        }

        private decimal cuc_to02;
        [DataMember]
        public decimal CucTo02
        {
            get { return cuc_to02; }
            set { this.cuc_to02 = value; }
        }

        private decimal cuc_to03;
        [DataMember]
        public decimal CucTo03
        {
            get { return cuc_to03; }
            set { this.cuc_to03 = value; }
        }

        private decimal cuc_to04;
        [DataMember]
        public decimal CucTo04
        {
            get { return cuc_to04; }
            set { this.cuc_to04 = value; }
        }

        private decimal cuc_to05;
        [DataMember]
        public decimal CucTo05
        {
            get { return cuc_to05; }
            set { this.cuc_to05 = value; }
        }

        /// <summary>
        /// Like the other To values, CucTo06 may be left at 0, and this class records no difference
        /// between an unused band and a zero bound.
        /// </summary>
        private decimal cuc_to06;
        [DataMember]
        public decimal CucTo06
        {
            get { return cuc_to06; }
            set { this.cuc_to06 = value; }
        }

        private decimal cuc_to07;
        [DataMember]
        public decimal CucTo07
        {
            get { return cuc_to07; }
            set { this.cuc_to07 = value; }
        }

        private decimal cuc_to08;
        [DataMember]
        public decimal CucTo08
        {
            get { return cuc_to08; }
            set { this.cuc_to08 = value; }
        }

        private decimal cuc_to09;
        [DataMember]
        public decimal CucTo09
        {
            get { return cuc_to09; }
            set { this.cuc_to09 = value; }
        }

        /// <summary>
        /// CucTo10 is the last cumulative bound. The descriptive fields come next, then the step
        /// table in the same From, Rate, To layout.
        /// </summary>
        private decimal cuc_to10;
        [DataMember]
        public decimal CucTo10
        {
            get { return cuc_to10; }
            set { this.cuc_to10 = value; }
        }

        /// <summary>
        /// Descr is a free-text label. Members are serialized alphabetically, so Descr falls
        /// between the Cuc and Stc tables in the output.
        /// </summary>
        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// DistMatchedMode and DueFromTo are stored as given; this class does not parse or validate
        /// them.
        /// </summary>
        private string dist_matched_mode;
        [DataMember]
        public string DistMatchedMode
        {
            get { return dist_matched_mode; }
            set { this.dist_matched_mode = value; }
        }

        private string due_from_to;
        [DataMember]
        public string DueFromTo
        {
            get { return due_from_to; }
            set { this.due_from_to = value; }
        }

        /// <summary>
        /// FixedRate is independent of ChargePerUnit and of the band rates, and this class does not
        /// decide which of them applies.
        /// </summary>
        private decimal fixed_rate;
        [DataMember]
        public decimal FixedRate
        {
            get { return fixed_rate; }
            set { this.fixed_rate = value; }
        }

        /// <summary>
        /// IsActive is a string rather than a bool, so an inactive line can only be recognised by
        /// the text that writer and reader agree on.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LineID is an int that defaults to 0; nothing here assigns it or keeps it unique within a
        /// RateID.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        /// <summary>
        /// MaxCharge and MinCharge are separate decimals with no check that MinCharge is at most
        /// MaxCharge. Both default to 0, so a consumer cannot tell an unset cap from a cap of zero.
        /// </summary>
        private decimal max_charge;
        [DataMember]
        public decimal MaxCharge
        {
            get { return max_charge; }
            set { this.max_charge = value; }
        }

        private decimal min_charge;
        [DataMember]
        public decimal MinCharge
        {
            get { return min_charge; }
            set { this.min_charge = value; }
        }

        /// <summary>
        /// RateID ties this line to its rate by value only; nothing here checks that such a rate
        /// exists. RateType is a second free string.
        /// </summary>
        private string rate_id;
        [DataMember]
        public string RateID
        {
            get { return rate_id; }
            set { this.rate_id = value; }
        }

        private string rate_type;
        [DataMember]
        public string RateType
        {
            get { return rate_type; }
            set { this.rate_type = value; }
        }

        /// <summary>
        /// The Stc table has no link to the Cuc table, so a line can carry values in both, and this
        /// class does not choose between them.
        /// </summary>
        private decimal stc_from01;
        [DataMember]
        public decimal StcFrom01
        {
            get { return stc_from01; }
            set { this.stc_from01 = value; }
        }

        private decimal stc_from02;
        [DataMember]
        public decimal StcFrom02
        {
            get { return stc_from02; }
            set { this.stc_from02 = value; }
        }

        private decimal stc_from03;
        [DataMember]
        public decimal StcFrom03
        {
            get { return stc_from03; }
            set { this.stc_from03 = value; }
        }

        private decimal stc_from04;
        [DataMember]
        public decimal StcFrom04
        {
            get { return stc_from04; }
            set { this.stc_from04 = value; }
        }

        private decimal stc_from05;
        [DataMember]
        public decimal StcFrom05
        {
            get { return stc_from05; }
            set { this.stc_from05 = value; }
        }

        /// <summary>
        /// Step bounds for unused bands keep 0, the same as in the Cuc table.
        /// </summary>
        private decimal stc_from06;
        [DataMember]
        public decimal StcFrom06
        {
            get { return stc_from06; }
            set { this.stc_from06 = value; }
        }

        private decimal stc_from07;
        [DataMember]
        public decimal StcFrom07
        {
            get { return stc_from07; }
            set { this.stc_from07 = value; }
        }

        private decimal stc_from08;
        [DataMember]
        public decimal StcFrom08
        {
            get { return stc_from08; }
            set { this.stc_from08 = value; }
        }

        private decimal stc_from09;
        [DataMember]
        public decimal StcFrom09
        {
            get { return stc_from09; }
            set { this.stc_from09 = value; }
        }

        private decimal stc_from10;
        [DataMember]
        public decimal StcFrom10
        {
            get { return stc_from10; }
            set { this.stc_from10 = value; }
        }

        /// <summary>
        /// StcRate01 pairs with StcFrom01 and StcTo01 by suffix only, and setting one of the three
        /// leaves the others as they were.
        /// </summary>
        private decimal stc_rate01;
        [DataMember]
        public decimal StcRate01
        {
            get { return stc_rate01; }
            set { this.stc_rate01 = value; }
        }

        private decimal stc_rate02;
        [DataMember]
        public decimal StcRate02
        {
            get { return stc_rate02; }
            set { this.stc_rate02 = value; }
        }

        private decimal stc_rate03;
        [DataMember]
        public decimal StcRate03
        {
            get { return stc_rate03; }
            set { this.stc_rate03 = value; }
        }

        private decimal stc_rate04;
        [DataMember]
        public decimal StcRate04
        {
            get { return stc_rate04; }
            set { this.stc_rate04 = value; }
        }

        private decimal stc_rate05;
        [DataMember]
        public decimal StcRate05
        {
            get { return stc_rate05; }
            set { this.stc_rate05 = value; }
        }

        private decimal stc_rate06;
        [DataMember]
        public decimal StcRate06
        {
            get { return stc_rate06; }
            set { this.stc_rate06 = value; }
        }

        private decimal stc_rate07;
        [DataMember]
        public decimal StcRate07
        {
            get { return stc_rate07; }
            set { this.stc_rate07 = value; }
        }

        private decimal stc_rate08;
        [DataMember]
        public decimal StcRate08
        {
            get { return stc_rate08; }
            set { this.stc_rate08 = value; }
        }

        private decimal stc_rate09;
        [DataMember]
        public decimal StcRate09
        {
            get { return stc_rate09; }
            set { this.stc_rate09 = value; }
        }

        private decimal stc_rate10;
        [DataMember]
        public decimal StcRate10
        {
            get { return stc_rate10; }
            set { this.stc_rate10 = value; }
        }

        /// <summary>
        /// StcTo01 closes the first step band. Its order relative to StcFrom01 and StcFrom02 is not
        /// checked here.
        /// </summary>
        private decimal stc_to01;
        [DataMember]
        public decimal StcTo01
        {
            get { return stc_to01; }
            set { this.stc_to01 = value; }
        }

        private decimal stc_to02;
        [DataMember]
        public decimal StcTo02
        {
            get { return stc_to02; }
            set { this.stc_to02 = value; }
        }

        private decimal stc_to03;
        [DataMember]
        public decimal StcTo03
        {
            get { return stc_to03; }
            set { this.stc_to03 = value; }
        }

        private decimal stc_to04;
        [DataMember]
        public decimal StcTo04
        {
            get { return stc_to04; }
            set { this.stc_to04 = value; }
        }

        private decimal stc_to05;
        [DataMember]
        public decimal StcTo05
        {
            get { return stc_to05; }
            set { this.stc_to05 = value; }
        }

        private decimal stc_to06;
        [DataMember]
        public decimal StcTo06
        {
            get { return stc_to06; }
            set { this.stc_to06 = value; }
        }

        private decimal stc_to07;
        [DataMember]
        public decimal StcTo07
        {
            get { return stc_to07; }
            set { this.stc_to07 = value; }
        }

        private decimal stc_to08;
        [DataMember]
        public decimal StcTo08
        {
            get { return stc_to08; }
            set { this.stc_to08 = value; }
        }

        private decimal stc_to09;
        [DataMember]
        public decimal StcTo09
        {
            get { return stc_to09; }
            set { this.stc_to09 = value; }
        }

        /// <summary>
        /// StcTo10 is the final bound of either table, so a longer table needs new members.
        /// </summary>
        private decimal stc_to10;
        [DataMember]
        public decimal StcTo10
        {
            get { return stc_to10; }
            set { this.stc_to10 = value; }
        }

        /// <summary>
        /// These setters only store the value; nothing stamps UpdatedBy or UpdatedDate
        /// automatically when other members change.
        /// </summary>
        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// Like every DateTime here, an unset UpdatedDate is DateTime.MinValue rather than null.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
