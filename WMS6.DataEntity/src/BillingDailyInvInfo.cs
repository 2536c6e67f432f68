/*
 * Serializable holder for one daily billing inventory row, with five string properties that are
 * plain wrappers over their fields; all stay null until set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BILLING_DAILY_INV table.
    /// </summary>
    [DataContract]
    public class BillingDailyInvInfo
    {
        /// <summary>
        /// Days is a string, not a number, so any arithmetic on it needs parsing first, and text
        /// that is not a number passes through here unchanged.
        /// </summary>
        private string days;
        [DataMember]
        public string Days
        {
            get { return days; }
            set { this.days = value; }
        }

        private string is_statement;
        [DataMember]
        public string IsStatement
        {
            get { return is_statement; }
            set { this.is_statement = value; }
        }

        private string is_storage_charges;
        [DataMember]
        public string IsStorageCharges
        {
            get { return is_storage_charges; }
            set { this.is_storage_charges = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }
    }
}
