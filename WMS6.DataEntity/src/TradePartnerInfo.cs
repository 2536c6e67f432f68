/*
 * Carries one trade partner record between layers as a data contract. Every property is a
 * [DataMember], so DataContractSerializer writes and reads each of them by property name. Each
 * property is a bare get/set over a private field, with no validation, trimming or defaulting, so
 * a value set by one layer reaches the next unchanged. Strings start as null and the two DateTime
 * members start as DateTime.MinValue. Flags such as IsActive are held as strings, so the values
 * they accept are decided by whatever code reads them.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A trade partner with its addresses, ASN settings and default rules and locations.
    /// </summary>
    [DataContract]
    public class TradePartnerInfo
    {
        /// <summary>
        /// The private fields are the only state in the class. When DataContractSerializer reads an
        /// object it does not run constructors or field initializers, so any initial value added to
        /// a field here would be missing from deserialized instances.
        /// </summary>
        private string address;
        /// <summary>
        /// DataMember is given no Name, so the wire element name is the property name, here
        /// Address. Renaming a property changes the contract that the other end must match.
        /// </summary>
        [DataMember]
        public string Address
        {
            get { return address; }
            set { this.address = value; }
        }

        /// <summary>
        /// The prefix is stored exactly as given. This class checks no length, characters or case,
        /// so any rule for prefixes has to be applied by the caller.
        /// </summary>
        private string asn_alpha_prefix;
        [DataMember]
        public string AsnAlphaPrefix
        {
            get { return asn_alpha_prefix; }
            set { this.asn_alpha_prefix = value; }
        }

        /// <summary>
        /// The five numbered AsnRefer members are independent strings. Nothing here links
        /// AsnRefer01 to AsnToLotAttr01 or IsAsnreferToLot01, so any mapping between the numbered
        /// sets is done by the code that reads them.
        /// </summary>
        private string asn_refer01;
        [DataMember]
        public string AsnRefer01
        {
            get { return asn_refer01; }
            set { this.asn_refer01 = value; }
        }

        private string asn_refer02;
        [DataMember]
        public string AsnRefer02
        {
            get { return asn_refer02; }
            set { this.asn_refer02 = value; }
        }

        private string asn_refer03;
        [DataMember]
        public string AsnRefer03
        {
            get { return asn_refer03; }
            set { this.asn_refer03 = value; }
        }

        private string asn_refer04;
        [DataMember]
        public string AsnRefer04
        {
            get { return asn_refer04; }
            set { this.asn_refer04 = value; }
        }

        private string asn_refer05;
        [DataMember]
        public string AsnRefer05
        {
            get { return asn_refer05; }
            set { this.asn_refer05 = value; }
        }

        /// <summary>
        /// Each of these stays null until it is set. Null and an empty string stay distinct on the
        /// wire: with EmitDefaultValue left at its default, the serializer writes a null string as
        /// a nil element.
        /// </summary>
        private string asn_to_lot_attr01;
        [DataMember]
        public string AsnToLotAttr01
        {
            get { return asn_to_lot_attr01; }
            set { this.asn_to_lot_attr01 = value; }
        }

        private string asn_to_lot_attr02;
        [DataMember]
        public string AsnToLotAttr02
        {
            get { return asn_to_lot_attr02; }
            set { this.asn_to_lot_attr02 = value; }
        }

        private string asn_to_lot_attr03;
        [DataMember]
        public string AsnToLotAttr03
        {
            get { return asn_to_lot_attr03; }
            set { this.asn_to_lot_attr03 = value; }
        }

        private string asn_to_lot_attr04;
        [DataMember]
        public string AsnToLotAttr04
        {
            get { return asn_to_lot_attr04; }
            set { this.asn_to_lot_attr04 = value; }
        }

        private string asn_to_lot_attr05;
        [DataMember]
        public string AsnToLotAttr05
        {
            get { return asn_to_lot_attr05; }
            set { this.asn_to_lot_attr05 = value; }
        }

        /// <summary>
        /// The B-prefixed members form a second address and contact block, shaped like the
        /// unprefixed one (Address, City, Contact1 and so on). Setting either block never fills or
        /// clears the other.
        /// </summary>
        private string b_address;
        [DataMember]
        public string BAddress
        {
            get { return b_address; }
            set { this.b_address = value; }
        }

        private string b_city;
        [DataMember]
        public string BCity
        {
            get { return b_city; }
            set { this.b_city = value; }
        }

        private string b_contact1;
        [DataMember]
        public string BContact1
        {
            get { return b_contact1; }
            set { this.b_contact1 = value; }
        }

        private string b_contact2;
        [DataMember]
        public string BContact2
        {
            get { return b_contact2; }
            set { this.b_contact2 = value; }
        }

        private string b_country;
        [DataMember]
        public string BCountry
        {
            get { return b_country; }
            set { this.b_country = value; }
        }

        /// <summary>
        /// BCountry and BCountryCode are stored side by side with no check that they agree. A code
        /// for one country beside the name of another passes through as given.
        /// </summary>
        private string b_country_code;
        [DataMember]
        public string BCountryCode
        {
            get { return b_country_code; }
            set { this.b_country_code = value; }
        }

        /// <summary>
        /// The numbered contact slots (1 and 2) are independent values. Clearing BEmail1 does not
        /// move BEmail2 into its place, and the same holds for the fax and phone pairs.
        /// </summary>
        private string b_email1;
        [DataMember]
        public string BEmail1
        {
            get { return b_email1; }
            set { this.b_email1 = value; }
        }

        private string b_email2;
        [DataMember]
        public string BEmail2
        {
            get { return b_email2; }
            set { this.b_email2 = value; }
        }

        private string b_fax1;
        [DataMember]
        public string BFax1
        {
            get { return b_fax1; }
            set { this.b_fax1 = value; }
        }

        private string b_fax2;
        [DataMember]
        public string BFax2
        {
            get { return b_fax2; }
            set { this.b_fax2 = value; }
        }

        private string b_phone1;
        [DataMember]
        public string BPhone1
        {
            get { return b_phone1; }
            set { this.b_phone1 = value; }
        }

        private string b_phone2;
        [DataMember]
        public string BPhone2
        {
            get { return b_phone2; }
            set { this.b_phone2 = value; }
        }

        private string b_state;
        [DataMember]
        public string BState
        {
            get { return b_state; }
            set { this.b_state = value; }
        }

        private string b_zip;
        [DataMember]
        public string BZip
        {
            get { return b_zip; }
            set { this.b_zip = value; }
        }

        /// <summary>
        /// This is a string rather than a bool, so the serializer accepts any text here. Code that
        /// tests it must compare against the exact text it expects, case included.
        /// </summary>
        private string calculate_putaway_location;
        [DataMember]
        public string CalculatePutawayLocation
        {
            get { return calculate_putaway_location; }
            set { this.calculate_putaway_location = value; }
        }

        private string city;
        [DataMember]
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        private string company;
        [DataMember]
        public string Company
        {
            get { return company; }
            set { this.company = value; }
        }

        private string contact1;
        [DataMember]
        public string Contact1
        {
            get { return contact1; }
            set { this.contact1 = value; }
        }

        private string contact2;
        [DataMember]
        public string Contact2
        {
            get { return contact2; }
            set { this.contact2 = value; }
        }

        private string country;
        [DataMember]
        public string Country
        {
            get { return country; }
            set { this.country = value; }
        }

        private string country_code;
        [DataMember]
        public string CountryCode
        {
            get { return country_code; }
            set { this.country_code = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset CreatedDate is DateTime.MinValue, not null. A
        /// reader cannot tell "never set" apart from that value, and the serializer writes it like
        /// any real date.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// The Default*ID members hold identifiers of other records as plain strings. This class
        /// looks none of them up, so an ID that matches no existing rule, pack or template passes
        /// through unchanged.
        /// </summary>
        private string default_allocate_rule_id;
        [DataMember]
        public string DefaultAllocateRuleID
        {
            get { return default_allocate_rule_id; }
            set { this.default_allocate_rule_id = value; }
        }

        private string default_carton_group;
        [DataMember]
        public string DefaultCartonGroup
        {
            get { return default_carton_group; }
            set { this.default_carton_group = value; }
        }

        private string default_lot_template_id;
        [DataMember]
        public string DefaultLotTemplateID
        {
            get { return default_lot_template_id; }
            set { this.default_lot_template_id = value; }
        }

        private string default_pack_id;
        [DataMember]
        public string DefaultPackID
        {
            get { return default_pack_id; }
            set { this.default_pack_id = value; }
        }

        private string default_preallocate_rule_id;
        [DataMember]
        public string DefaultPreallocateRuleID
        {
            get { return default_preallocate_rule_id; }
            set { this.default_preallocate_rule_id = value; }
        }

        private string default_putaway_rule_id;
        [DataMember]
        public string DefaultPutawayRuleID
        {
            get { return default_putaway_rule_id; }
            set { this.default_putaway_rule_id = value; }
        }

        /// <summary>
        /// DefaultQcLoc and DefaultQcLocOut are separate values with no fallback between them. An
        /// empty one is never filled from the other here.
        /// </summary>
        private string default_qc_loc;
        [DataMember]
        public string DefaultQcLoc
        {
            get { return default_qc_loc; }
            set { this.default_qc_loc = value; }
        }

        private string default_qc_loc_out;
        [DataMember]
        public string DefaultQcLocOut
        {
            get { return default_qc_loc_out; }
            set { this.default_qc_loc_out = value; }
        }

        private string default_returns_loc;
        [DataMember]
        public string DefaultReturnsLoc
        {
            get { return default_returns_loc; }
            set { this.default_returns_loc = value; }
        }

        private string default_rotation_rule_id;
        [DataMember]
        public string DefaultRotationRuleID
        {
            get { return default_rotation_rule_id; }
            set { this.default_rotation_rule_id = value; }
        }

        private string description;
        [DataMember]
        public string Description
        {
            get { return description; }
            set { this.description = value; }
        }

        private string email1;
        [DataMember]
        public string Email1
        {
            get { return email1; }
            set { this.email1 = value; }
        }

        private string email2;
        [DataMember]
        public string Email2
        {
            get { return email2; }
            set { this.email2 = value; }
        }

        private string fax1;
        [DataMember]
        public string Fax1
        {
            get { return fax1; }
            set { this.fax1 = value; }
        }

        private string fax2;
        [DataMember]
        public string Fax2
        {
            get { return fax2; }
            set { this.fax2 = value; }
        }

        /// <summary>
        /// The underscored property names are used as they stand for the wire element names.
        /// Finance_Logistical_Calc_By is therefore also the serialized name, and changing its
        /// spelling breaks the contract.
        /// </summary>
        private string finance_logistical_calc_by;
        [DataMember]
        public string Finance_Logistical_Calc_By
        {
            get { return finance_logistical_calc_by; }
            set { this.finance_logistical_calc_by = value; }
        }

        private string finance_logistical_ctrl;
        [DataMember]
        public string Finance_Logistical_Ctrl
        {
            get { return finance_logistical_ctrl; }
            set { this.finance_logistical_ctrl = value; }
        }

        /// <summary>
        /// IsActive is a string, not a bool, so null, empty and any other text are all storable.
        /// Whether a partner counts as active depends entirely on the comparison made by the
        /// reading code.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// These five flags share their numbering with AsnRefer01 to AsnRefer05 and AsnToLotAttr01
        /// to AsnToLotAttr05. That numbering is the only link in this class; setting a flag changes
        /// no other field.
        /// </summary>
        private string is_asnrefer_to_lot01;
        [DataMember]
        public string IsAsnreferToLot01
        {
            get { return is_asnrefer_to_lot01; }
            set { this.is_asnrefer_to_lot01 = value; }
        }

        private string is_asnrefer_to_lot02;
        [DataMember]
        public string IsAsnreferToLot02
        {
            get { return is_asnrefer_to_lot02; }
            set { this.is_asnrefer_to_lot02 = value; }
        }

        private string is_asnrefer_to_lot03;
        [DataMember]
        public string IsAsnreferToLot03
        {
            get { return is_asnrefer_to_lot03; }
            set { this.is_asnrefer_to_lot03 = value; }
        }

        private string is_asnrefer_to_lot04;
        [DataMember]
        public string IsAsnreferToLot04
        {
            get { return is_asnrefer_to_lot04; }
            set { this.is_asnrefer_to_lot04 = value; }
        }

        private string is_asnrefer_to_lot05;
        [DataMember]
        public string IsAsnreferToLot05
        {
            get { return is_asnrefer_to_lot05; }
            set { this.is_asnrefer_to_lot05 = value; }
        }

        /// <summary>
        /// This is a string flag like IsActive. The class itself never requires any ID to be
        /// present, whatever this holds.
        /// </summary>
        private string is_required_external_id;
        [DataMember]
        public string IsRequiredExternalID
        {
            get { return is_required_external_id; }
            set { this.is_required_external_id = value; }
        }

        /// <summary>
        /// OwnerID is a plain string key with no lookup or format check. A record with a null
        /// OwnerID serializes without error.
        /// </summary>
        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string phone1;
        [DataMember]
        public string Phone1
        {
            get { return phone1; }
            set { this.phone1 = value; }
        }

        private string phone2;
        [DataMember]
        public string Phone2
        {
            get { return phone2; }
            set { this.phone2 = value; }
        }

        /// <summary>
        /// Like AsnAlphaPrefix, this is stored verbatim and not checked.
        /// </summary>
        private string po_alpha_prefix;
        [DataMember]
        public string PoAlphaPrefix
        {
            get { return po_alpha_prefix; }
            set { this.po_alpha_prefix = value; }
        }

        private string receipt_validation_id;
        [DataMember]
        public string ReceiptValidationID
        {
            get { return receipt_validation_id; }
            set { this.receipt_validation_id = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string state;
        [DataMember]
        public string State
        {
            get { return state; }
            set { this.state = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
        }

        /// <summary>
        /// The ten Udf slots are free-form strings. With no Order on any DataMember,
        /// DataContractSerializer writes members in ordinal name order, so Udf10 travels between
        /// Udf1 and Udf2, as it is declared here. A newly added member takes its wire position from
        /// its name, not from where it is declared.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// UpdatedDate is not changed when any other property is set. It holds only what a caller
        /// assigns, and stays DateTime.MinValue otherwise.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// Vat is text, not a number, so no arithmetic or format rule is applied to it here.
        /// </summary>
        private string vat;
        [DataMember]
        public string Vat
        {
            get { return vat; }
            set { this.vat = value; }
        }

        private string zip;
        [DataMember]
        public string Zip
        {
            get { return zip; }
            set { this.zip = value; }
        }
    }
}
