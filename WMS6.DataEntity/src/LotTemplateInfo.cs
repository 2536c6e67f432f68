/*
 * Holds one flat record of configuration for ten numbered lot attributes (01 to 10) and three
 * fixed fields (produce date, expiry date and external lot), plus identity and audit values. Every
 * value sits in a private field behind a plain get/set property that marks it for data-contract
 * serialization, so the object can cross a service boundary as-is. Instances are built either
 * empty and filled through the setters, or in one call through the positional constructor, which
 * copies each argument into its property. No member computes, validates or links one value to
 * another: flags, types and defaults are stored exactly as given, and any meaning or consistency
 * rule lives with the callers.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// With DataContract applied, only members carrying DataMember are serialized, and here that is
    /// the public properties, not the private fields. The wire names are therefore the property
    /// names (RowID, WhID, LotAttr01Label and so on), so renaming a property changes the serialized
    /// contract unless a Name is given on its attribute. No Order is set on any member, so the
    /// DataContractSerializer writes them in alphabetical order rather than in declaration order.
    /// </summary>
    [DataContract]
    public class LotTemplateInfo
    {
        /// <summary>
        /// Backing value for RowID; an int, so it reads 0 until set, and nothing here checks that
        /// it is positive or unique.
        /// </summary>
        private int row_id;
        [DataMember]
        public int RowID
        {
            get { return row_id; }
            set { row_id = value; }
        }

        /// <summary>
        /// Stored as given, null included; there is no trimming or case folding, so two instances
        /// whose values differ only in case or spacing do not compare equal as strings.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { wh_id = value; }
        }

        /// <summary>
        /// Kept verbatim like every other string in this class; the class neither requires it to be
        /// non-empty nor checks it against WhID.
        /// </summary>
        private string lot_template_id;
        [DataMember]
        public string LotTemplateID
        {
            get { return lot_template_id; }
            set { lot_template_id = value; }
        }

        /// <summary>
        /// Free text; null and empty are both accepted and stay distinct values.
        /// </summary>
        private string description;
        [DataMember]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Flags in this class are strings, not bool, and are never parsed here, so whatever
        /// encoding the callers use (including its case) passes through unchanged; a null flag
        /// stays null rather than becoming false.
        /// </summary>
        private string produce_date_visible;
        [DataMember]
        public string ProduceDateVisible
        {
            get { return produce_date_visible; }
            set { produce_date_visible = value; }
        }

        /// <summary>
        /// Independent of ProduceDateVisible: nothing in the class stops a field being flagged
        /// mandatory while flagged hidden, so any rule between the two must be applied by whoever
        /// reads them.
        /// </summary>
        private string produce_date_mandatory;
        [DataMember]
        public string ProduceDateMandatory
        {
            get { return produce_date_mandatory; }
            set { produce_date_mandatory = value; }
        }

        /// <summary>
        /// Same string-flag pattern as the produce-date pair, for the expiry-date field.
        /// </summary>
        private string expiry_date_visible;
        [DataMember]
        public string ExpiryDateVisible
        {
            get { return expiry_date_visible; }
            set { expiry_date_visible = value; }
        }

        /// <summary>
        /// Paired with ExpiryDateVisible only by name; the two are set and read separately.
        /// </summary>
        private string expiry_date_mandatory;
        [DataMember]
        public string ExpiryDateMandatory
        {
            get { return expiry_date_mandatory; }
            set { expiry_date_mandatory = value; }
        }

        /// <summary>
        /// Visibility flag for the external-lot field, the third of the three fixed fields that sit
        /// outside the 01 to 10 numbering.
        /// </summary>
        private string external_lot_visible;
        [DataMember]
        public string ExternalLotVisible
        {
            get { return external_lot_visible; }
            set { external_lot_visible = value; }
        }

        /// <summary>
        /// Completes the visible/mandatory pairs of the three fixed fields; their labels, sequence
        /// numbers and the other flag groups are declared further down, grouped by kind rather than
        /// by field.
        /// </summary>
        private string external_lot_mandatory;
        [DataMember]
        public string ExternalLotMandatory
        {
            get { return external_lot_mandatory; }
            set { external_lot_mandatory = value; }
        }

        /// <summary>
        /// Start of the ten numbered label members. Each number 01 to 10 has one member in each
        /// numbered group (Label, Visible, Mandatory, Type, Value, Seqno, RfVisible, MandatoryOT,
        /// ValueDefaultIN, ValueDefaultOT), and only the shared number in the name ties them
        /// together. Adding an eleventh attribute means adding a field and property to each group,
        /// a constructor parameter and a constructor assignment.
        /// </summary>
        private string lot_attr01_label;
        [DataMember]
        public string LotAttr01Label
        {
            get { return lot_attr01_label; }
            set { lot_attr01_label = value; }
        }

        private string lot_attr02_label;
        [DataMember]
        public string LotAttr02Label
        {
            get { return lot_attr02_label; }
            set { lot_attr02_label = value; }
        }

        private string lot_attr03_label;
        [DataMember]
        public string LotAttr03Label
        {
            get { return lot_attr03_label; }
            set { lot_attr03_label = value; }
        }

        private string lot_attr04_label;
        [DataMember]
        public string LotAttr04Label
        {
            get { return lot_attr04_label; }
            set { lot_attr04_label = value; }
        }

        private string lot_attr05_label;
        [DataMember]
        public string LotAttr05Label
        {
            get { return lot_attr05_label; }
            set { lot_attr05_label = value; }
        }

        private string lot_attr06_label;
        [DataMember]
        public string LotAttr06Label
        {
            get { return lot_attr06_label; }
            set { lot_attr06_label = value; }
        }

        private string lot_attr07_label;
        [DataMember]
        public string LotAttr07Label
        {
            get { return lot_attr07_label; }
            set { lot_attr07_label = value; }
        }

        private string lot_attr08_label;
        [DataMember]
        public string LotAttr08Label
        {
            get { return lot_attr08_label; }
            set { lot_attr08_label = value; }
        }

        private string lot_attr09_label;
        [DataMember]
        public string LotAttr09Label
        {
            get { return lot_attr09_label; }
            set { lot_attr09_label = value; }
        }

        /// <summary>
        /// Last numbered label; the three fixed-field labels that follow are not numbered and are
        /// not part of the 01 to 10 range.
        /// </summary>
        private string lot_attr10_label;
        [DataMember]
        public string LotAttr10Label
        {
            get { return lot_attr10_label; }
            set { lot_attr10_label = value; }
        }

        /// <summary>
        /// Label for the produce-date field, stored apart from the numbered labels and set through
        /// its own constructor parameter.
        /// </summary>
        private string produce_date_label;
        [DataMember]
        public string ProduceDateLabel
        {
            get { return produce_date_label; }
            set { produce_date_label = value; }
        }

        private string expiry_date_label;
        [DataMember]
        public string ExpiryDateLabel
        {
            get { return expiry_date_label; }
            set { expiry_date_label = value; }
        }

        /// <summary>
        /// Last of the three fixed-field labels; like the others, it is text only and has no tie to
        /// the matching visible or mandatory flag.
        /// </summary>
        private string external_lot_label;
        [DataMember]
        public string ExternalLotLabel
        {
            get { return external_lot_label; }
            set { external_lot_label = value; }
        }

        /// <summary>
        /// Start of the ten numbered visibility flags, strings like the fixed-field flags above and
        /// read back exactly as written.
        /// </summary>
        private string lot_attr01_visible;
        [DataMember]
        public string LotAttr01Visible
        {
            get { return lot_attr01_visible; }
            set { lot_attr01_visible = value; }
        }

        private string lot_attr02_visible;
        [DataMember]
        public string LotAttr02Visible
        {
            get { return lot_attr02_visible; }
            set { lot_attr02_visible = value; }
        }

        private string lot_attr03_visible;
        [DataMember]
        public string LotAttr03Visible
        {
            get { return lot_attr03_visible; }
            set { lot_attr03_visible = value; }
        }

        private string lot_attr04_visible;
        [DataMember]
        public string LotAttr04Visible
        {
            get { return lot_attr04_visible; }
            set { lot_attr04_visible = value; }
        }

        private string lot_attr05_visible;
        [DataMember]
        public string LotAttr05Visible
        {
            get { return lot_attr05_visible; }
            set { lot_attr05_visible = value; }
        }

        private string lot_attr06_visible;
        [DataMember]
        public string LotAttr06Visible
        {
            get { return lot_attr06_visible; }
            set { lot_attr06_visible = value; }
        }

        private string lot_attr07_visible;
        [DataMember]
        public string LotAttr07Visible
        {
            get { return lot_attr07_visible; }
            set { lot_attr07_visible = value; }
        }

        private string lot_attr08_visible;
        [DataMember]
        public string LotAttr08Visible
        {
            get { return lot_attr08_visible; }
            set { lot_attr08_visible = value; }
        }

        private string lot_attr09_visible;
        [DataMember]
        public string LotAttr09Visible
        {
            get { return lot_attr09_visible; }
            set { lot_attr09_visible = value; }
        }

        /// <summary>
        /// Last numbered visibility flag; the mandatory flags for the same ten numbers follow.
        /// </summary>
        private string lot_attr10_visible;
        [DataMember]
        public string LotAttr10Visible
        {
            get { return lot_attr10_visible; }
            set { lot_attr10_visible = value; }
        }

        /// <summary>
        /// Start of the ten numbered mandatory flags; as with the fixed fields, nothing here links
        /// LotAttrNNMandatory to LotAttrNNVisible.
        /// </summary>
        private string lot_attr01_mandatory;
        [DataMember]
        public string LotAttr01Mandatory
        {
            get { return lot_attr01_mandatory; }
            set { lot_attr01_mandatory = value; }
        }

        private string lot_attr02_mandatory;
        [DataMember]
        public string LotAttr02Mandatory
        {
            get { return lot_attr02_mandatory; }
            set { lot_attr02_mandatory = value; }
        }

        private string lot_attr03_mandatory;
        [DataMember]
        public string LotAttr03Mandatory
        {
            get { return lot_attr03_mandatory; }
            set { lot_attr03_mandatory = value; }
        }

        private string lot_attr04_mandatory;
        [DataMember]
        public string LotAttr04Mandatory
        {
            get { return lot_attr04_mandatory; }
            set { lot_attr04_mandatory = value; }
        }

        private string lot_attr05_mandatory;
        [DataMember]
        public string LotAttr05Mandatory
        {
            get { return lot_attr05_mandatory; }
            set { lot_attr05_mandatory = value; }
        }

        private string lot_attr06_mandatory;
        [DataMember]
        public string LotAttr06Mandatory
        {
            get { return lot_attr06_mandatory; }
            set { lot_attr06_mandatory = value; }
        }

        private string lot_attr07_mandatory;
        [DataMember]
        public string LotAttr07Mandatory
        {
            get { return lot_attr07_mandatory; }
            set { lot_attr07_mandatory = value; }
        }

        private string lot_attr08_mandatory;
        [DataMember]
        public string LotAttr08Mandatory
        {
            get { return lot_attr08_mandatory; }
            set { lot_attr08_mandatory = value; }
        }

        private string lot_attr09_mandatory;
        [DataMember]
        public string LotAttr09Mandatory
        {
            get { return lot_attr09_mandatory; }
            set { lot_attr09_mandatory = value; }
        }

        private string lot_attr10_mandatory;
        [DataMember]
        public string LotAttr10Mandatory
        {
            get { return lot_attr10_mandatory; }
            set { lot_attr10_mandatory = value; }
        }

        /// <summary>
        /// Start of the ten numbered type members. Each is a string, not an enum, and the class
        /// never checks LotAttrNNValue against it, so a type naming dates can sit beside a value
        /// holding any text.
        /// </summary>
        private string lot_attr01_type;
        [DataMember]
        public string LotAttr01Type
        {
            get { return lot_attr01_type; }
            set { lot_attr01_type = value; }
        }

        private string lot_attr02_type;
        [DataMember]
        public string LotAttr02Type
        {
            get { return lot_attr02_type; }
            set { lot_attr02_type = value; }
        }

        private string lot_attr03_type;
        [DataMember]
        public string LotAttr03Type
        {
            get { return lot_attr03_type; }
            set { lot_attr03_type = value; }
        }

        private string lot_attr04_type;
        [DataMember]
        public string LotAttr04Type
        {
            get { return lot_attr04_type; }
            set { lot_attr04_type = value; }
        }

        private string lot_attr05_type;
        [DataMember]
        public string LotAttr05Type
        {
            get { return lot_attr05_type; }
            set { lot_attr05_type = value; }
        }

        private string lot_attr06_type;
        [DataMember]
        public string LotAttr06Type
        {
            get { return lot_attr06_type; }
            set { lot_attr06_type = value; }
        }

        private string lot_attr07_type;
        [DataMember]
        public string LotAttr07Type
        {
            get { return lot_attr07_type; }
            set { lot_attr07_type = value; }
        }

        private string lot_attr08_type;
        [DataMember]
        public string LotAttr08Type
        {
            get { return lot_attr08_type; }
            set { lot_attr08_type = value; }
        }

        private string lot_attr09_type;
        [DataMember]
        public string LotAttr09Type
        {
            get { return lot_attr09_type; }
            set { lot_attr09_type = value; }
        }

        private string lot_attr10_type;
        [DataMember]
        public string LotAttr10Type
        {
            get { return lot_attr10_type; }
            set { lot_attr10_type = value; }
        }

        /// <summary>
        /// Start of the ten numbered value members, kept as strings whatever the matching type
        /// says; conversion, if any, is left to the code reading them.
        /// </summary>
        private string lot_attr01_value;
        [DataMember]
        public string LotAttr01Value
        {
            get { return lot_attr01_value; }
            set { lot_attr01_value = value; }
        }

        private string lot_attr02_value;
        [DataMember]
        public string LotAttr02Value
        {
            get { return lot_attr02_value; }
            set { lot_attr02_value = value; }
        }

        private string lot_attr03_value;
        [DataMember]
        public string LotAttr03Value
        {
            get { return lot_attr03_value; }
            set { lot_attr03_value = value; }
        }

        private string lot_attr04_value;
        [DataMember]
        public string LotAttr04Value
        {
            get { return lot_attr04_value; }
            set { lot_attr04_value = value; }
        }

        private string lot_attr05_value;
        [DataMember]
        public string LotAttr05Value
        {
            get { return lot_attr05_value; }
            set { lot_attr05_value = value; }
        }

        private string lot_attr06_value;
        [DataMember]
        public string LotAttr06Value
        {
            get { return lot_attr06_value; }
            set { lot_attr06_value = value; }
        }

        private string lot_attr07_value;
        [DataMember]
        public string LotAttr07Value
        {
            get { return lot_attr07_value; }
            set { lot_attr07_value = value; }
        }

        private string lot_attr08_value;
        [DataMember]
        public string LotAttr08Value
        {
            get { return lot_attr08_value; }
            set { lot_attr08_value = value; }
        }

        private string lot_attr09_value;
        [DataMember]
        public string LotAttr09Value
        {
            get { return lot_attr09_value; }
            set { lot_attr09_value = value; }
        }

        private string lot_attr10_value;
        [DataMember]
        public string LotAttr10Value
        {
            get { return lot_attr10_value; }
            set { lot_attr10_value = value; }
        }

        /// <summary>
        /// Start of the sequence numbers. There are thirteen in all, ten numbered and three fixed,
        /// and all are ints that read 0 until set. For example, an object built with the empty
        /// constructor that then only has LotAttr03Seqno set to 5 still reports 0 for the other
        /// twelve, so unset entries tie with each other and nothing here enforces distinct values.
        /// </summary>
        private int lot_attr01_seqno;
        [DataMember]
        public int LotAttr01Seqno
        {
            get { return lot_attr01_seqno; }
            set { lot_attr01_seqno = value; }
        }

        private int lot_attr02_seqno;
        [DataMember]
        public int LotAttr02Seqno
        {
            get { return lot_attr02_seqno; }
            set { lot_attr02_seqno = value; }
        }

        private int lot_attr03_seqno;
        [DataMember]
        public int LotAttr03Seqno
        {
            get { return lot_attr03_seqno; }
            set { lot_attr03_seqno = value; }
        }

        private int lot_attr04_seqno;
        [DataMember]
        public int LotAttr04Seqno
        {
            get { return lot_attr04_seqno; }
            set { lot_attr04_seqno = value; }
        }

        private int lot_attr05_seqno;
        [DataMember]
        public int LotAttr05Seqno
        {
            get { return lot_attr05_seqno; }
            set { lot_attr05_seqno = value; }
        }

        private int lot_attr06_seqno;
        [DataMember]
        public int LotAttr06Seqno
        {
            get { return lot_attr06_seqno; }
            set { lot_attr06_seqno = value; }
        }

        private int lot_attr07_seqno;
        [DataMember]
        public int LotAttr07Seqno
        {
            get { return lot_attr07_seqno; }
            set { lot_attr07_seqno = value; }
        }

        private int lot_attr08_seqno;
        [DataMember]
        public int LotAttr08Seqno
        {
            get { return lot_attr08_seqno; }
            set { lot_attr08_seqno = value; }
        }

        private int lot_attr09_seqno;
        [DataMember]
        public int LotAttr09Seqno
        {
            get { return lot_attr09_seqno; }
            set { lot_attr09_seqno = value; }
        }

        private int lot_attr10_seqno;
        [DataMember]
        public int LotAttr10Seqno
        {
            get { return lot_attr10_seqno; }
            set { lot_attr10_seqno = value; }
        }

        /// <summary>
        /// The fixed-field sequence numbers share the int type of the numbered ones, so all
        /// thirteen can be placed in a single ordering by whoever reads them.
        /// </summary>
        private int produce_date_seqno;
        [DataMember]
        public int ProduceDateSeqno
        {
            get { return produce_date_seqno; }
            set { produce_date_seqno = value; }
        }

        private int expiry_date_seqno;
        [DataMember]
        public int ExpiryDateSeqno
        {
            get { return expiry_date_seqno; }
            set { expiry_date_seqno = value; }
        }

        /// <summary>
        /// Last sequence number; like the others, it accepts negative values and zero without
        /// complaint.
        /// </summary>
        private int external_lot_seqno;
        [DataMember]
        public int ExternalLotSeqno
        {
            get { return external_lot_seqno; }
            set { external_lot_seqno = value; }
        }

        /// <summary>
        /// Start of the thirteen Rf-prefixed visibility flags, ten numbered and three fixed. They
        /// are a separate set from the LotAttrNNVisible and fixed-field visible flags, and neither
        /// set is derived from the other, so each must be set on its own.
        /// </summary>
        private string rf_lot_attr01_visible;
        [DataMember]
        public string RfLotAttr01Visible
        {
            get { return rf_lot_attr01_visible; }
            set { rf_lot_attr01_visible = value; }
        }

        private string rf_lot_attr02_visible;
        [DataMember]
        public string RfLotAttr02Visible
        {
            get { return rf_lot_attr02_visible; }
            set { rf_lot_attr02_visible = value; }
        }

        private string rf_lot_attr03_visible;
        [DataMember]
        public string RfLotAttr03Visible
        {
            get { return rf_lot_attr03_visible; }
            set { rf_lot_attr03_visible = value; }
        }

        private string rf_lot_attr04_visible;
        [DataMember]
        public string RfLotAttr04Visible
        {
            get { return rf_lot_attr04_visible; }
            set { rf_lot_attr04_visible = value; }
        }

        private string rf_lot_attr05_visible;
        [DataMember]
        public string RfLotAttr05Visible
        {
            get { return rf_lot_attr05_visible; }
            set { rf_lot_attr05_visible = value; }
        }

        private string rf_lot_attr06_visible;
        [DataMember]
        public string RfLotAttr06Visible
        {
            get { return rf_lot_attr06_visible; }
            set { rf_lot_attr06_visible = value; }
        }

        private string rf_lot_attr07_visible;
        [DataMember]
        public string RfLotAttr07Visible
        {
            get { return rf_lot_attr07_visible; }
            set { rf_lot_attr07_visible = value; }
        }

        private string rf_lot_attr08_visible;
        [DataMember]
        public string RfLotAttr08Visible
        {
            get { return rf_lot_attr08_visible; }
            set { rf_lot_attr08_visible = value; }
        }

        private string rf_lot_attr09_visible;
        [DataMember]
        public string RfLotAttr09Visible
        {
            get { return rf_lot_attr09_visible; }
            set { rf_lot_attr09_visible = value; }
        }

        private string rf_lot_attr10_visible;
        [DataMember]
        public string RfLotAttr10Visible
        {
            get { return rf_lot_attr10_visible; }
            set { rf_lot_attr10_visible = value; }
        }

        /// <summary>
        /// Rf-prefixed flag for a fixed field; note that these three follow the numbered Rf flags
        /// here but come before the audit members, unlike in the constructor's parameter list.
        /// </summary>
        private string rf_produce_date_visible;
        [DataMember]
        public string RfProduceDateVisible
        {
            get { return rf_produce_date_visible; }
            set { rf_produce_date_visible = value; }
        }

        private string rf_expiry_date_visible;
        [DataMember]
        public string RfExpiryDateVisible
        {
            get { return rf_expiry_date_visible; }
            set { rf_expiry_date_visible = value; }
        }

        private string rf_external_lot_visible;
        [DataMember]
        public string RfExternalLotVisible
        {
            get { return rf_external_lot_visible; }
            set { rf_external_lot_visible = value; }
        }

        /// <summary>
        /// Active flag held as a string; the class does not read it, so an inactive record behaves
        /// no differently here.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { is_active = value; }
        }

        /// <summary>
        /// Another string flag, stored without interpretation like the rest.
        /// </summary>
        private string system_created;
        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { system_created = value; }
        }

        /// <summary>
        /// The setter stores the array reference it receives and the getter hands back that same
        /// reference, so changes made to the array by a caller after either call show up in this
        /// object; null is accepted.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }

        /// <summary>
        /// Audit text, stored verbatim; nothing fills it automatically.
        /// </summary>
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { created_by = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an instance from the empty constructor reads
        /// DateTime.MinValue here rather than null, and an unset date cannot be told apart from an
        /// explicit MinValue; the Kind passed in is kept unchanged.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { created_date = value; }
        }

        /// <summary>
        /// Audit text for the last change, stored verbatim and not filled automatically.
        /// </summary>
        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { updated_by = value; }
        }

        /// <summary>
        /// Same rules as CreatedDate: reads DateTime.MinValue until set, and nothing here keeps it
        /// later than CreatedDate.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { updated_date = value; }
        }

        /// <summary>
        /// Start of the thirteen MandatoryOT flags, ten numbered and three fixed. They are separate
        /// from the Mandatory flags, and the class copies neither into the other, so a field can
        /// carry different values in the two.
        /// </summary>
        private string lot_attr01_mandatory_ot;
        [DataMember]
        public string LotAttr01MandatoryOT
        {
            get { return lot_attr01_mandatory_ot; }
            set { lot_attr01_mandatory_ot = value; }
        }

        private string lot_attr02_mandatory_ot;
        [DataMember]
        public string LotAttr02MandatoryOT
        {
            get { return lot_attr02_mandatory_ot; }
            set { lot_attr02_mandatory_ot = value; }
        }

        private string lot_attr03_mandatory_ot;
        [DataMember]
        public string LotAttr03MandatoryOT
        {
            get { return lot_attr03_mandatory_ot; }
            set { lot_attr03_mandatory_ot = value; }
        }

        private string lot_attr04_mandatory_ot;
        [DataMember]
        public string LotAttr04MandatoryOT
        {
            get { return lot_attr04_mandatory_ot; }
            set { lot_attr04_mandatory_ot = value; }
        }

        private string lot_attr05_mandatory_ot;
        [DataMember]
        public string LotAttr05MandatoryOT
        {
            get { return lot_attr05_mandatory_ot; }
            set { lot_attr05_mandatory_ot = value; }
        }

        private string lot_attr06_mandatory_ot;
        [DataMember]
        public string LotAttr06MandatoryOT
        {
            get { return lot_attr06_mandatory_ot; }
            set { lot_attr06_mandatory_ot = value; }
        }

        private string lot_attr07_mandatory_ot;
        [DataMember]
        public string LotAttr07MandatoryOT
        {
            get { return lot_attr07_mandatory_ot; }
            set { lot_attr07_mandatory_ot = value; }
        }

        private string lot_attr08_mandatory_ot;
        [DataMember]
        public string LotAttr08MandatoryOT
        {
            get { return lot_attr08_mandatory_ot; }
            set { lot_attr08_mandatory_ot = value; }
        }

        private string lot_attr09_mandatory_ot;
        [DataMember]
        public string LotAttr09MandatoryOT
        {
            get { return lot_attr09_mandatory_ot; }
            set { lot_attr09_mandatory_ot = value; }
        }

        private string lot_attr10_mandatory_ot;
        [DataMember]
        public string LotAttr10MandatoryOT
        {
            get { return lot_attr10_mandatory_ot; }
            set { lot_attr10_mandatory_ot = value; }
        }

        /// <summary>
        /// Fixed-field MandatoryOT flags follow the ten numbered ones, in the same produce-date,
        /// expiry-date, external-lot order used by the other fixed-field groups.
        /// </summary>
        private string produce_date_mandatory_ot;
        [DataMember]
        public string ProduceDateMandatoryOT
        {
            get { return produce_date_mandatory_ot; }
            set { produce_date_mandatory_ot = value; }
        }

        private string expiry_date_mandatory_ot;
        [DataMember]
        public string ExpiryDateMandatoryOT
        {
            get { return expiry_date_mandatory_ot; }
            set { expiry_date_mandatory_ot = value; }
        }

        private string external_lot_mandatory_ot;
        [DataMember]
        public string ExternalLotMandatoryOT
        {
            get { return external_lot_mandatory_ot; }
            set { external_lot_mandatory_ot = value; }
        }

        /// <summary>
        /// Start of the ten ValueDefaultIN members. Only the numbered attributes have defaults; the
        /// three fixed fields have no counterpart here or in the OT group below.
        /// </summary>
        private string lot_attr01_value_default_in;
        [DataMember]
        public string LotAttr01ValueDefaultIN
        {
            get { return lot_attr01_value_default_in; }
            set { lot_attr01_value_default_in = value; }
        }

        private string lot_attr02_value_default_in;
        [DataMember]
        public string LotAttr02ValueDefaultIN
        {
            get { return lot_attr02_value_default_in; }
            set { lot_attr02_value_default_in = value; }
        }

        private string lot_attr03_value_default_in;
        [DataMember]
        public string LotAttr03ValueDefaultIN
        {
            get { return lot_attr03_value_default_in; }
            set { lot_attr03_value_default_in = value; }
        }

        private string lot_attr04_value_default_in;
        [DataMember]
        public string LotAttr04ValueDefaultIN
        {
            get { return lot_attr04_value_default_in; }
            set { lot_attr04_value_default_in = value; }
        }

        private string lot_attr05_value_default_in;
        [DataMember]
        public string LotAttr05ValueDefaultIN
        {
            get { return lot_attr05_value_default_in; }
            set { lot_attr05_value_default_in = value; }
        }

        private string lot_attr06_value_default_in;
        [DataMember]
        public string LotAttr06ValueDefaultIN
        {
            get { return lot_attr06_value_default_in; }
            set { lot_attr06_value_default_in = value; }
        }

        private string lot_attr07_value_default_in;
        [DataMember]
        public string LotAttr07ValueDefaultIN
        {
            get { return lot_attr07_value_default_in; }
            set { lot_attr07_value_default_in = value; }
        }

        private string lot_attr08_value_default_in;
        [DataMember]
        public string LotAttr08ValueDefaultIN
        {
            get { return lot_attr08_value_default_in; }
            set { lot_attr08_value_default_in = value; }
        }

        private string lot_attr09_value_default_in;
        [DataMember]
        public string LotAttr09ValueDefaultIN
        {
            get { return lot_attr09_value_default_in; }
            set { lot_attr09_value_default_in = value; }
        }

        /// <summary>
        /// Last IN default; the OT defaults for the same ten numbers follow as a separate group,
        /// and neither group falls back on the other.
        /// </summary>
        private string lot_attr10_value_default_in;
        [DataMember]
        public string LotAttr10ValueDefaultIN
        {
            get { return lot_attr10_value_default_in; }
            set { lot_attr10_value_default_in = value; }
        }

        /// <summary>
        /// Start of the ten ValueDefaultOT members, stored as strings with no check against the
        /// matching LotAttrNNType.
        /// </summary>
        private string lot_attr01_value_default_ot;
        [DataMember]
        public string LotAttr01ValueDefaultOT
        {
            get { return lot_attr01_value_default_ot; }
            set { lot_attr01_value_default_ot = value; }
        }

        private string lot_attr02_value_default_ot;
        [DataMember]
        public string LotAttr02ValueDefaultOT
        {
            get { return lot_attr02_value_default_ot; }
            set { lot_attr02_value_default_ot = value; }
        }

        private string lot_attr03_value_default_ot;
        [DataMember]
        public string LotAttr03ValueDefaultOT
        {
            get { return lot_attr03_value_default_ot; }
            set { lot_attr03_value_default_ot = value; }
        }

        private string lot_attr04_value_default_ot;
        [DataMember]
        public string LotAttr04ValueDefaultOT
        {
            get { return lot_attr04_value_default_ot; }
            set { lot_attr04_value_default_ot = value; }
        }

        private string lot_attr05_value_default_ot;
        [DataMember]
        public string LotAttr05ValueDefaultOT
        {
            get { return lot_attr05_value_default_ot; }
            set { lot_attr05_value_default_ot = value; }
        }

        private string lot_attr06_value_default_ot;
        [DataMember]
        public string LotAttr06ValueDefaultOT
        {
            get { return lot_attr06_value_default_ot; }
            set { lot_attr06_value_default_ot = value; }
        }

        private string lot_attr07_value_default_ot;
        [DataMember]
        public string LotAttr07ValueDefaultOT
        {
            get { return lot_attr07_value_default_ot; }
            set { lot_attr07_value_default_ot = value; }
        }

        private string lot_attr08_value_default_ot;
        [DataMember]
        public string LotAttr08ValueDefaultOT
        {
            get { return lot_attr08_value_default_ot; }
            set { lot_attr08_value_default_ot = value; }
        }

        private string lot_attr09_value_default_ot;
        [DataMember]
        public string LotAttr09ValueDefaultOT
        {
            get { return lot_attr09_value_default_ot; }
            set { lot_attr09_value_default_ot = value; }
        }

        private string lot_attr10_value_default_ot;
        [DataMember]
        public string LotAttr10ValueDefaultOT
        {
            get { return lot_attr10_value_default_ot; }
            set { lot_attr10_value_default_ot = value; }
        }


        /// <summary>
        /// Leaves every string and the byte array null, every int 0 and both dates at
        /// DateTime.MinValue, ready for setters or an object initializer. The
        /// DataContractSerializer does not run constructors when it deserializes, so any defaults
        /// added here would not reach deserialized instances.
        /// </summary>
        public LotTemplateInfo()
        {
        }
        /// <summary>
        /// Takes 129 positional arguments, one per property, and assigns each exactly once with no
        /// checks, so nulls and out-of-range numbers pass straight through. The parameter order
        /// differs from the declaration order: the seven members from is_active to updated_date
        /// come before the thirteen rf_ flags here. Many neighbouring parameters are strings, so
        /// swapping two of them, such as is_active and rf_lot_attr01_visible, still compiles; named
        /// arguments make such calls easier to check.
        /// </summary>
        public LotTemplateInfo(int rowid, string wh_id, string lot_template_id, string description, string produce_date_visible, string produce_date_mandatory, string expiry_date_visible, string expiry_date_mandatory, string external_lot_visible, string external_lot_mandatory, string lot_attr01_label, string lot_attr02_label, string lot_attr03_label, string lot_attr04_label, string lot_attr05_label, string lot_attr06_label, string lot_attr07_label, string lot_attr08_label, string lot_attr09_label, string lot_attr10_label, string produce_date_label, string expiry_date_label, string external_lot_label, string lot_attr01_visible, string lot_attr02_visible, string lot_attr03_visible, string lot_attr04_visible, string lot_attr05_visible, string lot_attr06_visible, string lot_attr07_visible, string lot_attr08_visible, string lot_attr09_visible, string lot_attr10_visible, string lot_attr01_mandatory, string lot_attr02_mandatory, string lot_attr03_mandatory, string lot_attr04_mandatory, string lot_attr05_mandatory, string lot_attr06_mandatory, string lot_attr07_mandatory, string lot_attr08_mandatory, string lot_attr09_mandatory, string lot_attr10_mandatory, string lot_attr01_type, string lot_attr02_type, string lot_attr03_type, string lot_attr04_type, string lot_attr05_type, string lot_attr06_type, string lot_attr07_type, string lot_attr08_type, string lot_attr09_type, string lot_attr10_type, string lot_attr01_value, string lot_attr02_value, string lot_attr03_value, string lot_attr04_value, string lot_attr05_value, string lot_attr06_value, string lot_attr07_value, string lot_attr08_value, string lot_attr09_value, string lot_attr10_value, int lot_attr01_seqno, int lot_attr02_seqno, int lot_attr03_seqno, int lot_attr04_seqno, int lot_attr05_seqno, int lot_attr06_seqno, int lot_attr07_seqno, int lot_attr08_seqno, int lot_attr09_seqno, int lot_attr10_seqno, int produce_date_seqno, int expiry_date_seqno, int external_lot_seqno, string is_active, string system_created, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date, string rf_lot_attr01_visible, string rf_lot_attr02_visible, string rf_lot_attr03_visible, string rf_lot_attr04_visible, string rf_lot_attr05_visible, string rf_lot_attr06_visible, string rf_lot_attr07_visible, string rf_lot_attr08_visible, string rf_lot_attr09_visible, string rf_lot_attr10_visible, string rf_produce_date_visible, string rf_expiry_date_visible, string rf_external_lot_visible, string lot_attr01_mandatory_ot, string lot_attr02_mandatory_ot, string lot_attr03_mandatory_ot, string lot_attr04_mandatory_ot, string lot_attr05_mandatory_ot, string lot_attr06_mandatory_ot, string lot_attr07_mandatory_ot, string lot_attr08_mandatory_ot, string lot_attr09_mandatory_ot, string lot_attr10_mandatory_ot, string produce_date_mandatory_ot, string expiry_date_mandatory_ot, string external_lot_mandatory_ot, string lot_attr01_value_default_in, string lot_attr02_value_default_in, string lot_attr03_value_default_in, string lot_attr04_value_default_in, string lot_attr05_value_default_in, string lot_attr06_value_default_in, string lot_attr07_value_default_in, string lot_attr08_value_default_in, string lot_attr09_value_default_in, string lot_attr10_value_default_in, string lot_attr01_value_default_ot, string lot_attr02_value_default_ot, string lot_attr03_value_default_ot, string lot_attr04_value_default_ot, string lot_attr05_value_default_ot, string lot_attr06_value_default_ot, string lot_attr07_value_default_ot, string lot_attr08_value_default_ot, string lot_attr09_value_default_ot, string lot_attr10_value_default_ot)
        {
            // The parameter is rowid rather than row_id, so it does not shadow the field; the
            // assignment still goes through the property like all the others.
            this.RowID = rowid;
            // From here on the parameter names match the field names and hide them inside the
            // constructor, which is why each assignment targets the property through this; a bare
            // wh_id = wh_id would assign the parameter to itself and leave the field null.
            this.WhID = wh_id;
            this.LotTemplateID = lot_template_id;
            this.Description = description;
            this.ProduceDateVisible = produce_date_visible;
            this.ProduceDateMandatory = produce_date_mandatory;
            this.ExpiryDateVisible = expiry_date_visible;
            this.ExpiryDateMandatory = expiry_date_mandatory;
            this.ExternalLotVisible = external_lot_visible;
            this.ExternalLotMandatory = external_lot_mandatory;
            // Numbered labels are assigned 01 to 10, then the three fixed-field labels, matching
            // the parameter order.
            this.LotAttr01Label = lot_attr01_label;
            this.LotAttr02Label = lot_attr02_label;
            this.LotAttr03Label = lot_attr03_label;
            this.LotAttr04Label = lot_attr04_label;
            this.LotAttr05Label = lot_attr05_label;
            this.LotAttr06Label = lot_attr06_label;
            this.LotAttr07Label = lot_attr07_label;
            this.LotAttr08Label = lot_attr08_label;
            this.LotAttr09Label = lot_attr09_label;
            this.LotAttr10Label = lot_attr10_label;
            this.ProduceDateLabel = produce_date_label;
            this.ExpiryDateLabel = expiry_date_label;
            this.ExternalLotLabel = external_lot_label;
            this.LotAttr01Visible = lot_attr01_visible;
            this.LotAttr02Visible = lot_attr02_visible;
            this.LotAttr03Visible = lot_attr03_visible;
            this.LotAttr04Visible = lot_attr04_visible;
            this.LotAttr05Visible = lot_attr05_visible;
            this.LotAttr06Visible = lot_attr06_visible;
            this.LotAttr07Visible = lot_attr07_visible;
            this.LotAttr08Visible = lot_attr08_visible;
            this.LotAttr09Visible = lot_attr09_visible;
            this.LotAttr10Visible = lot_attr10_visible;
            this.LotAttr01Mandatory = lot_attr01_mandatory;
            this.LotAttr02Mandatory = lot_attr02_mandatory;
            this.LotAttr03Mandatory = lot_attr03_mandatory;
            this.LotAttr04Mandatory = lot_attr04_mandatory;
            this.LotAttr05Mandatory = lot_attr05_mandatory;
            this.LotAttr06Mandatory = lot_attr06_mandatory;
            this.LotAttr07Mandatory = lot_attr07_mandatory;
            this.LotAttr08Mandatory = lot_attr08_mandatory;
            this.LotAttr09Mandatory = lot_attr09_mandatory;
            this.LotAttr10Mandatory = lot_attr10_mandatory;
            this.LotAttr01Type = lot_attr01_type;
            this.LotAttr02Type = lot_attr02_type;
            this.LotAttr03Type = lot_attr03_type;
            this.LotAttr04Type = lot_attr04_type;
            this.LotAttr05Type = lot_attr05_type;
            this.LotAttr06Type = lot_attr06_type;
            this.LotAttr07Type = lot_attr07_type;
            this.LotAttr08Type = lot_attr08_type;
            this.LotAttr09Type = lot_attr09_type;
            this.LotAttr10Type = lot_attr10_type;
            this.LotAttr01Value = lot_attr01_value;
            this.LotAttr02Value = lot_attr02_value;
            this.LotAttr03Value = lot_attr03_value;
            this.LotAttr04Value = lot_attr04_value;
            this.LotAttr05Value = lot_attr05_value;
            this.LotAttr06Value = lot_attr06_value;
            this.LotAttr07Value = lot_attr07_value;
            this.LotAttr08Value = lot_attr08_value;
            this.LotAttr09Value = lot_attr09_value;
            this.LotAttr10Value = lot_attr10_value;
            // Sequence numbers are ints and are copied by value, so later changes to the caller's
            // variables do not affect this object.
            this.LotAttr01Seqno = lot_attr01_seqno;
            this.LotAttr02Seqno = lot_attr02_seqno;
            this.LotAttr03Seqno = lot_attr03_seqno;
            this.LotAttr04Seqno = lot_attr04_seqno;
            this.LotAttr05Seqno = lot_attr05_seqno;
            this.LotAttr06Seqno = lot_attr06_seqno;
            this.LotAttr07Seqno = lot_attr07_seqno;
            this.LotAttr08Seqno = lot_attr08_seqno;
            this.LotAttr09Seqno = lot_attr09_seqno;
            this.LotAttr10Seqno = lot_attr10_seqno;
            this.ProduceDateSeqno = produce_date_seqno;
            this.ExpiryDateSeqno = expiry_date_seqno;
            this.ExternalLotSeqno = external_lot_seqno;
            // At this point the assignment order follows the parameter list, not the declaration
            // order: the audit members are set before the Rf flags even though they are declared
            // after them.
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            // Stores the caller's array reference, as the Ts setter does, so the caller and this
            // object share one array.
            this.Ts = ts;
            this.CreatedBy = created_by;
            // Copies the DateTime value together with its Kind; a default(DateTime) argument
            // leaves the date at DateTime.MinValue.
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
            // The thirteen Rf flags are assigned after the audit values, in the same
            // numbered-then-fixed order as their parameters.
            this.RfLotAttr01Visible = rf_lot_attr01_visible;
            this.RfLotAttr02Visible = rf_lot_attr02_visible;
            this.RfLotAttr03Visible = rf_lot_attr03_visible;
            this.RfLotAttr04Visible = rf_lot_attr04_visible;
            this.RfLotAttr05Visible = rf_lot_attr05_visible;
            this.RfLotAttr06Visible = rf_lot_attr06_visible;
            this.RfLotAttr07Visible = rf_lot_attr07_visible;
            this.RfLotAttr08Visible = rf_lot_attr08_visible;
            this.RfLotAttr09Visible = rf_lot_attr09_visible;
            this.RfLotAttr10Visible = rf_lot_attr10_visible;
            this.RfProduceDateVisible = rf_produce_date_visible;
            this.RfExpiryDateVisible = rf_expiry_date_visible;
            this.RfExternalLotVisible = rf_external_lot_visible;
            // MandatoryOT assignments follow the same numbered-then-fixed order, each a separate
            // value from the matching Mandatory flag set earlier.
            this.LotAttr01MandatoryOT = lot_attr01_mandatory_ot;
            this.LotAttr02MandatoryOT = lot_attr02_mandatory_ot;
            this.LotAttr03MandatoryOT = lot_attr03_mandatory_ot;
            this.LotAttr04MandatoryOT = lot_attr04_mandatory_ot;
            this.LotAttr05MandatoryOT = lot_attr05_mandatory_ot;
            this.LotAttr06MandatoryOT = lot_attr06_mandatory_ot;
            this.LotAttr07MandatoryOT = lot_attr07_mandatory_ot;
            this.LotAttr08MandatoryOT = lot_attr08_mandatory_ot;
            this.LotAttr09MandatoryOT = lot_attr09_mandatory_ot;
            this.LotAttr10MandatoryOT = lot_attr10_mandatory_ot;
            this.ProduceDateMandatoryOT = produce_date_mandatory_ot;
            this.ExpiryDateMandatoryOT = expiry_date_mandatory_ot;
            this.ExternalLotMandatoryOT = external_lot_mandatory_ot;
            // The IN defaults cover only the ten numbered attributes; no default is assigned for
            // the fixed fields.
            this.LotAttr01ValueDefaultIN = lot_attr01_value_default_in;
            this.LotAttr02ValueDefaultIN = lot_attr02_value_default_in;
            this.LotAttr03ValueDefaultIN = lot_attr03_value_default_in;
            this.LotAttr04ValueDefaultIN = lot_attr04_value_default_in;
            this.LotAttr05ValueDefaultIN = lot_attr05_value_default_in;
            this.LotAttr06ValueDefaultIN = lot_attr06_value_default_in;
            this.LotAttr07ValueDefaultIN = lot_attr07_value_default_in;
            this.LotAttr08ValueDefaultIN = lot_attr08_value_default_in;
            this.LotAttr09ValueDefaultIN = lot_attr09_value_default_in;
            this.LotAttr10ValueDefaultIN = lot_attr10_value_default_in;
            // The OT defaults come last in both the parameter list and the assignments, so a
            // positional call must end with these ten values in 01 to 10 order.
            this.LotAttr01ValueDefaultOT = lot_attr01_value_default_ot;
            this.LotAttr02ValueDefaultOT = lot_attr02_value_default_ot;
            this.LotAttr03ValueDefaultOT = lot_attr03_value_default_ot;
            this.LotAttr04ValueDefaultOT = lot_attr04_value_default_ot;
            this.LotAttr05ValueDefaultOT = lot_attr05_value_default_ot;
            this.LotAttr06ValueDefaultOT = lot_attr06_value_default_ot;
            this.LotAttr07ValueDefaultOT = lot_attr07_value_default_ot;
            this.LotAttr08ValueDefaultOT = lot_attr08_value_default_ot;
            this.LotAttr09ValueDefaultOT = lot_attr09_value_default_ot;
            this.LotAttr10ValueDefaultOT = lot_attr10_value_default_ot;
        }
    }
}
