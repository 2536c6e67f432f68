/*
 * Carries one detail line of a general ledger record as a WCF data contract. Each of the thirteen
 * private fields is exposed by a DataMember property, so DataContractSerializer writes and reads
 * the property names rather than the field names. The parameterless constructor leaves every field
 * at its default, while the thirteen-argument constructor assigns each value through its property
 * setter. No property validates or converts its input.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members marked DataMember are serialized, so a public property added without the
    /// attribute never reaches the other side.
    /// </summary>
    [DataContract]
    public class GeneralLedgerDetailInfo
    {
        private int _rowID;
        private string _wh_id;
        private string _general_ledger_id;
        private int _line_id;
        private string _subject_id;
        private string _remark;
        /// <summary>
        /// Stored as given with decimal precision; nothing here limits it to any range or checks it
        /// against other lines.
        /// </summary>
        private decimal _percent;
        /// <summary>
        /// Held as a string rather than a bool, so whatever flag value the caller passes is kept
        /// unchanged.
        /// </summary>
        private string _is_active;
        /// <summary>
        /// The setter keeps the array reference it receives, so later changes the caller makes to
        /// that array also show through Ts.
        /// </summary>
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }
        [DataMember]
        public string GeneralLedgerID
        {
            get { return _general_ledger_id; }
            set { _general_ledger_id = value; }
        }
        [DataMember]
        public int LineID
        {
            get { return _line_id; }
            set { _line_id = value; }
        }
        [DataMember]
        public string SubjectID
        {
            get { return _subject_id; }
            set { _subject_id = value; }
        }
        [DataMember]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        [DataMember]
        public decimal Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }
        [DataMember]
        public string IsActive
        {
            get { return _is_active; }
            set { _is_active = value; }
        }
        [DataMember]
        public byte[] Ts
        {
            get { return _ts; }
            set { _ts = value; }
        }
        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }
        [DataMember]
        public DateTime CreatedDate
        {
            get { return _created_date; }
            set { _created_date = value; }
        }
        [DataMember]
        public string UpdatedBy
        {
            get { return _updated_by; }
            set { _updated_by = value; }
        }
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        /// <summary>
        /// Leaves the strings and Ts null, the ints at zero and both DateTime fields at
        /// DateTime.MinValue until properties are set.
        /// </summary>
        public GeneralLedgerDetailInfo()
        {
          
        }
        /// <summary>
        /// Every value is routed through its setter in field order. Two ints, two DateTimes and
        /// many strings sit side by side, so swapping created_date and updated_date compiles
        /// without error and silently stores each date in the other field.
        /// </summary>
        public GeneralLedgerDetailInfo(int rowid, string wh_id, string general_ledger_id, int line_id, string subject_id,
            string remark, decimal percent, string is_active, byte[] ts, string created_by, DateTime created_date, 
                        string updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            GeneralLedgerID = general_ledger_id;
            LineID = line_id;
            SubjectID = subject_id;
            Remark = remark;
            Percent = percent;
            IsActive = is_active;
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
