/*
 * Holds one billing-service record as a serializable data contract with an identifier, an active
 * flag and audit fields; each property simply wraps its private field.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BILLING_SERVICE table.
    /// </summary>
    [DataContract]
    public class BillingServiceInfo
    {
        private string billing_service_id;
        [DataMember]
        public string BillingServiceID
        {
            get { return billing_service_id; }
            set { this.billing_service_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are non-nullable DateTime, so an instance that never had
        /// them set holds DateTime.MinValue rather than null. Code that maps them to storage must
        /// treat that value as unset itself.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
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
