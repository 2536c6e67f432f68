/*
 * Holds one work center record as a WCF data contract: plain get/set properties over private
 * fields, serialized by DataContractSerializer under their property names, with no validation or
 * derived values.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the WORK_CENTER table.
    /// </summary>
    [DataContract]
    public class WorkCenterInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// An unset or missing creation or update time reads as DateTime.MinValue, since DateTime
        /// cannot be null.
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
        /// IsActive is held as text and stored exactly as given.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// Loc and the three specific location members are independent strings. None falls back to
        /// Loc when left null, and the class checks neither that they differ nor that they exist.
        /// </summary>
        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string loc_finished_good;
        [DataMember]
        public string LocFinishedGood
        {
            get { return loc_finished_good; }
            set { this.loc_finished_good = value; }
        }

        private string loc_inbound;
        [DataMember]
        public string LocInbound
        {
            get { return loc_inbound; }
            set { this.loc_inbound = value; }
        }

        private string loc_op_complete;
        [DataMember]
        public string LocOpComplete
        {
            get { return loc_op_complete; }
            set { this.loc_op_complete = value; }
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
        /// WorkCenterID starts null on a new instance; no identifier is generated here.
        /// </summary>
        private string work_center_id;
        [DataMember]
        public string WorkCenterID
        {
            get { return work_center_id; }
            set { this.work_center_id = value; }
        }
    }
}
