/*
 * Carries an inventory date with owner and vendor identifiers plus creator and updater names as a
 * DataContract whose properties are straight get/set pass-throughs.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the daily location inventory (veldeza) report data.
    /// </summary>
    [DataContract]
    public class DailyInvLocVeldezaInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// InvDate is a DateTime, so an unset value reads as DateTime.MinValue. The class does not
        /// strip the time of day, so two values on the same day differ if their time parts differ.
        /// </summary>
        private DateTime inv_date;
        [DataMember]
        public DateTime InvDate
        {
            get { return inv_date; }
            set { this.inv_date = value; }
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

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
