/*
 * Describes an alternate SKU record as a serializable data contract. Each property maps straight
 * to a private field, with no validation, defaulting or cross-field logic. Besides the identity
 * fields it carries ten free-form text slots, Udf1 to Udf10, which this class treats exactly like
 * any other string. Unset members stay null, and the two DateTime members stay DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ALTERNATE_SKU table.
    /// </summary>
    [DataContract]
    public class AlternateSkuInfo
    {
        /// <summary>
        /// AltSkuID and SkuID are separate strings with no link enforced here; nothing stops them
        /// being equal or either being null.
        /// </summary>
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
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
        /// DefaultUomID and PackID are independent strings; nothing here checks one against the
        /// other.
        /// </summary>
        private string default_uom_id;
        [DataMember]
        public string DefaultUomID
        {
            get { return default_uom_id; }
            set { this.default_uom_id = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// The flag is kept as text, not bool, and accepted unchecked.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
        }

        /// <summary>
        /// The ten user-defined fields, Udf1 to Udf10, are all plain strings. This class sets
        /// neither their meaning nor their length, so they serialize whatever they hold, null
        /// included.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        /// <summary>
        /// Udf10 sits after Udf1 because the members are in ordinal name order, where "10" sorts
        /// before "2". DataContractSerializer without an explicit Order also emits members in that
        /// order, so moving this declaration does not change the serialized order.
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
        /// UpdatedDate stays DateTime.MinValue until assigned; this class never stamps it.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
