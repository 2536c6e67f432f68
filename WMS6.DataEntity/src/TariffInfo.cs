/*
 * Carries one tariff definition as a data-contract object whose properties are serialized and
 * whose fields only back them. TariffType is a string, so it can hold the values the TariffType
 * class returns, "Fixed" or "CalendarGroup", but nothing here restricts it to those.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the TARIFF table.
    /// </summary>
    [DataContract]
    public class TariffInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are not set automatically, and both read as
        /// DateTime.MinValue until assigned.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// IsActive is a string rather than a bool, and this class defines and checks no accepted
        /// values.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string tariff_id;
        [DataMember]
        public string TariffID
        {
            get { return tariff_id; }
            set { this.tariff_id = value; }
        }

        private string tariff_type;
        [DataMember]
        public string TariffType
        {
            get { return tariff_type; }
            set { this.tariff_type = value; }
        }

        /// <summary>
        /// TypeCode is stored apart from TariffType, and neither is derived from the other.
        /// </summary>
        private string type_code;
        [DataMember]
        public string TypeCode
        {
            get { return type_code; }
            set { this.type_code = value; }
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
