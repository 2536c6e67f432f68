/*
 * Describes one driver record: identity and driver card data, contact details and address, the
 * carrier the driver belongs to, and status and audit fields. It is a data contract whose
 * properties only store and return private fields, and none of the values are validated.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DRIVER table.
    /// </summary>
    [DataContract]
    public class DriverInfo
    {
        private string address;
        [DataMember]
        public string Address
        {
            get { return address; }
            set { this.address = value; }
        }

        /// <summary>
        /// Age is a string, not a number, so text is kept exactly as given and no range is
        /// enforced; comparing ages as text puts "9" after "10".
        /// </summary>
        private string age;
        [DataMember]
        public string Age
        {
            get { return age; }
            set { this.age = value; }
        }

        /// <summary>
        /// CarrierID links the driver to a carrier by value only; this class does not look up the
        /// carrier.
        /// </summary>
        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string city;
        [DataMember]
        public string City
        {
            get { return city; }
            set { this.city = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate defaults to DateTime.MinValue when it has not been assigned.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// DriverCardNo, DriverCardType and IdCard are plain strings that are serialized in full;
        /// nothing here masks or shortens them.
        /// </summary>
        private string driver_card_no;
        [DataMember]
        public string DriverCardNo
        {
            get { return driver_card_no; }
            set { this.driver_card_no = value; }
        }

        private string driver_card_type;
        [DataMember]
        public string DriverCardType
        {
            get { return driver_card_type; }
            set { this.driver_card_type = value; }
        }

        private string driver_id;
        [DataMember]
        public string DriverID
        {
            get { return driver_id; }
            set { this.driver_id = value; }
        }

        private string driver_name;
        [DataMember]
        public string DriverName
        {
            get { return driver_name; }
            set { this.driver_name = value; }
        }

        private string id_card;
        [DataMember]
        public string IdCard
        {
            get { return id_card; }
            set { this.id_card = value; }
        }

        /// <summary>
        /// IsActive and Status are two separate strings, and this class does not keep them
        /// consistent with each other.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string province;
        [DataMember]
        public string Province
        {
            get { return province; }
            set { this.province = value; }
        }

        private string sex;
        [DataMember]
        public string Sex
        {
            get { return sex; }
            set { this.sex = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string telephone;
        [DataMember]
        public string Telephone
        {
            get { return telephone; }
            set { this.telephone = value; }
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

        /// <summary>
        /// Zip is a string, so leading zeros survive; no format is checked.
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
