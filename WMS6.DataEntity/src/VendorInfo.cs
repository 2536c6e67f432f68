/*
 * Holds one vendor record as a WCF data contract: plain get/set properties over private fields,
 * with no validation, trimming or cross-field logic. It keeps two parallel groups of address and
 * contact data: an unprefixed group and a B-prefixed group with the same fifteen fields. It also
 * holds ten free user-defined strings, audit stamps and a VAT value. DataContractSerializer
 * handles only the [DataMember] properties, under their property names. Lacking any Order, it
 * writes them in ordinal name order, which matches the order they are declared here.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the VENDOR table.
    /// </summary>
    [DataContract]
    public class VendorInfo
    {
        /// <summary>
        /// Address is a single string; the class neither splits it into lines nor requires it
        /// alongside City, State and Zip.
        /// </summary>
        private string address;
        [DataMember]
        public string Address
        {
            get { return address; }
            set { this.address = value; }
        }

        /// <summary>
        /// Each B-prefixed member mirrors an unprefixed one (BAddress to Address, BCity to City and
        /// so on), yet nothing copies between the groups. Setting Address leaves BAddress null
        /// until it is set separately.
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

        /// <summary>
        /// Contact, email, fax and phone come in numbered pairs and each slot is independent, so a
        /// value in BContact2 with BContact1 null is stored as given.
        /// </summary>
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
        /// Country and country code are separate strings with no check that they agree; a BCountry
        /// and BCountryCode naming different countries are kept as they are.
        /// </summary>
        private string b_country_code;
        [DataMember]
        public string BCountryCode
        {
            get { return b_country_code; }
            set { this.b_country_code = value; }
        }

        /// <summary>
        /// Email members are plain strings with no format check; any text, an empty string
        /// included, is accepted.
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
        /// An unset or missing creation time reads as DateTime.MinValue, since DateTime cannot be
        /// null.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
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
        /// IsActive is held as a string, not a bool, and the setter takes any text unchanged.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// Phone and fax numbers are strings, so leading zeros and characters such as "+" or spaces
        /// survive; "0123" keeps its leading zero, which a numeric type would drop.
        /// </summary>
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

        /// <summary>
        /// The ten user-defined members carry no fixed meaning in this class; each is an
        /// independent string.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        /// <summary>
        /// Udf10 sits between Udf1 and Udf2 because DataContractSerializer orders unordered members
        /// by ordinal name comparison, where "Udf10" sorts before "Udf2". The serialized order is
        /// the same wherever it is declared.
        /// </summary>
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
        /// Like CreatedDate, an unset update time is DateTime.MinValue; the class does not stamp
        /// either date itself.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// Vat is stored as text, not a number, so any value, letters or leading zeros included, is
        /// kept exactly and the class computes nothing from it.
        /// </summary>
        private string vat;
        [DataMember]
        public string Vat
        {
            get { return vat; }
            set { this.vat = value; }
        }

        /// <summary>
        /// VendorID has no generated default; a new instance holds null until a caller assigns one.
        /// </summary>
        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }

        /// <summary>
        /// Zip is a string, so a postal code such as "01234" keeps its leading zero, where an int
        /// would read 1234.
        /// </summary>
        private string zip;
        [DataMember]
        public string Zip
        {
            get { return zip; }
            set { this.zip = value; }
        }
    }
}
