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
        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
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

        private string driver_id;
        [DataMember]
        public string DriverID
        {
            get { return driver_id; }
            set { this.driver_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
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
