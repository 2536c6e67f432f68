/*
 * Carries one tariff detail line as a data contract. The line holds a tariff id and line number,
 * charge settings, tax and ledger references, costing values, ten free user fields, a byte-array
 * Ts value, an active marker, audit names and timestamps, and TariffTypeD. Each private field sits
 * behind a public property marked DataMember. The properties are what a data contract serializer
 * reads and writes, and each serialized name comes from its property name. An object can be built
 * empty and filled by its setters, or filled in one call through the positional constructor.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class TariffDetailInfo
    {
        /// <summary>
        /// Leaves strings and Ts null, both decimals and both ints 0, and both dates
        /// DateTime.MinValue.
        /// </summary>
        public TariffDetailInfo() { } 

        /// <summary>
        /// All 34 arguments are positional, and long runs of them share one type. For example,
        /// user1 through user10 are ten strings in a row. A misordered argument therefore compiles
        /// and lands in the wrong property without error.
        /// </summary>
        public TariffDetailInfo(int rowid, string wh_id, string tariff_id,
                                int line_id, string tariff_type, string descr,
                                string rate_id, string charge_unit, string charge_per_unit,
                                string charge_invocation, string tax_group_id, string general_ledger_id,
                                string lowest_charge, decimal cost_unit_rate, string costing_unit,
                                decimal unit_cost, string cost_invocation, string user1,
                                string user2, string user3, string user4,
                                string user5, string user6, string user7,
                                string user8, string user9, string user10,
                                byte[] ts, string is_active, string created_by,
                                System.DateTime created_date, string updated_by, System.DateTime updated_date,
                                string tariff_type_d)
        {
            // Assignments go through the setters, so any validation later added to a property also
            // applies to values passed here.
            this.RowID = rowid;
            this.WhID = wh_id;
            this.TariffID = tariff_id;
            this.LineID = line_id;
            this.TariffType = tariff_type;
            this.Descr = descr;
            this.RateID = rate_id;
            this.ChargeUnit = charge_unit;
            this.ChargePerUnit = charge_per_unit;
            this.ChargeInvocation = charge_invocation;
            this.TaxGroupID = tax_group_id;
            this.GeneralLedgerID = general_ledger_id;
            this.LowestCharge = lowest_charge;
            this.CostUnitRate = cost_unit_rate;
            this.CostingUnit = costing_unit;
            this.UnitCost = unit_cost;
            this.CostInvocation = cost_invocation;
            this.User1 = user1;
            this.User2 = user2;
            this.User3 = user3;
            this.User4 = user4;
            this.User5 = user5;
            this.User6 = user6;
            this.User7 = user7;
            this.User8 = user8;
            this.User9 = user9;
            this.User10 = user10;
            // Stores the caller's array reference as given, so later changes the caller makes to
            // that array show through Ts.
            this.Ts = ts;
            this.IsActive = is_active;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            this.TariffTypeD = tariff_type_d;
        }

        #region Properties

        /// <summary>
        /// These fields carry no DataMember attribute, so a serializer reaches the data only
        /// through the properties below.
        /// </summary>
        int rowid;
        string wh_id;
        string tariff_id;
        int line_id;
        string tariff_type;
        string descr ;
        string rate_id ;
        string charge_unit ;
        string charge_per_unit ;
        string charge_invocation;
        string tax_group_id;
        string general_ledger_id;
        string lowest_charge;
        /// <summary>
        /// Cost rate and unit cost are held as decimals. The charge-side values, such as
        /// ChargePerUnit and LowestCharge, are strings, so any arithmetic on the charge side must
        /// parse them first.
        /// </summary>
        decimal cost_unit_rate;
        string costing_unit ;
        decimal unit_cost ;
        string cost_invocation;
        string user1 ;
        string user2;
        string user3;
        string user4;
        string user5;
        string user6 ;
        string user7 ;
        string user8 ;
        string user9 ;
        string user10 ;
        byte[] ts ;
        /// <summary>
        /// The active marker is a string, not a bool, so callers compare text values rather than
        /// true and false.
        /// </summary>
        string is_active ;
        string created_by ;
        System.DateTime created_date ;
        string updated_by ;
        System.DateTime updated_date;
        string tariff_type_d;

        /// <summary>
        /// Each DataMember here has no explicit Name, so the serialized name equals the property
        /// name. Renaming a property breaks compatibility with data produced under the old name.
        /// </summary>
        [DataMember]
        public int RowID
        {
            get { return rowid; }
            set { rowid = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { wh_id = value; }
        }

        [DataMember]
        public string TariffID
        {
            get { return tariff_id; }
            set { tariff_id = value; }
        }

        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { line_id = value; }
        }

        [DataMember]
        public string TariffType
        {
            get { return tariff_type; }
            set { tariff_type = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { descr = value; }
        }

        [DataMember]
        public string RateID
        {
            get { return rate_id; }
            set { rate_id = value; }
        }

        [DataMember]
        public string  ChargeUnit
        {
            get { return charge_unit; }
            set { charge_unit = value; }
        }

        [DataMember]
        public string ChargePerUnit
        {
            get { return charge_per_unit; }
            set { charge_per_unit = value; }
        }

        [DataMember]
        public string ChargeInvocation
        {
            get { return charge_invocation; }
            set { charge_invocation = value; }
        }

        [DataMember]
        public string TaxGroupID
        {
            get { return tax_group_id; }
            set { tax_group_id = value; }
        }

        [DataMember]
        public string GeneralLedgerID
        {
            get { return general_ledger_id; }
            set { general_ledger_id = value; }
        }

        /// <summary>
        /// Held as text, like the other charge settings, so no numeric range is enforced here.
        /// </summary>
        [DataMember]
        public string LowestCharge
        {
            get { return lowest_charge; }
            set { lowest_charge = value; }
        }

        [DataMember]
        public decimal CostUnitRate
        {
            get { return cost_unit_rate; }
            set { cost_unit_rate = value; }
        }

        [DataMember]
        public string CostingUnit
        {
            get { return costing_unit; }
            set { costing_unit = value; }
        }

        [DataMember]
        public decimal UnitCost
        {
            get { return unit_cost; }
            set { unit_cost = value; }
        }

        [DataMember]
        public string CostInvocation
        {
            get { return cost_invocation; }
            set { cost_invocation = value; }
        }

        /// <summary>
        /// User1 through User10 are plain pass-through strings with no checks. Each has its own
        /// serialized member.
        /// </summary>
        [DataMember]
        public string User1
        {
            get { return user1; }
            set { user1 = value; }
        }

        [DataMember]
        public string User2
        {
            get { return user2; }
            set { user2 = value; }
        }

        [DataMember]
        public string User3
        {
            get { return user3; }
            set { user3 = value; }
        }

        [DataMember]
        public string User4
        {
            get { return user4; }
            set { user4 = value; }
        }

        [DataMember]
        public string User5
        {
            get { return user5; }
            set { user5 = value; }
        }

        [DataMember]
        public string User6
        {
            get { return user6; }
            set { user6 = value; }
        }

        [DataMember]
        public string User7
        {
            get { return user7; }
            set { user7 = value; }
        }

        [DataMember]
        public string User8
        {
            get { return user8; }
            set { user8 = value; }
        }

        [DataMember]
        public string User9
        {
            get { return user9; }
            set { user9 = value; }
        }

        [DataMember]
        public string User10
        {
            get { return user10; }
            set { user10 = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so a caller that modifies the returned bytes
        /// also modifies this object's Ts.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { is_active = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { created_by = value; }
        }

        [DataMember]
        public System.DateTime CreatedDate
        {
            get { return created_date; }
            set { created_date = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { updated_by = value; }
        }

        [DataMember]
        public System.DateTime UpdatedDate
        {
            get { return updated_date; }
            set { updated_date = value; }
        }

        /// <summary>
        /// Set last in the constructor and serialized like every other member. It is stored
        /// independently of TariffType, and no code here keeps the two in step.
        /// </summary>
        [DataMember]
        public string TariffTypeD
        {
            get { return tariff_type_d; }
            set { tariff_type_d = value; }
        }
        #endregion Properties
    }
}
