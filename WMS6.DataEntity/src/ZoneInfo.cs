/*
 * Maps one zone record into a DataContract object with audit fields, location links and capacity
 * limits, each a private field behind a [DataMember] property that reads and writes it unchanged;
 * nothing is computed or validated here.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the ZONE table.
    /// </summary>
    [DataContract]
    public class ZoneInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are non-nullable, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string in_loc;
        [DataMember]
        public string InLoc
        {
            get { return in_loc; }
            set { this.in_loc = value; }
        }

        /// <summary>
        /// Kept as a string, not a bool, and this class attaches no meaning to its text.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// MaxCasecnt, MaxCube and MaxWeight default to 0 when unset. Nothing in this class says
        /// whether 0 means no limit or a real cap, and no check relates the three to each other.
        /// </summary>
        private decimal max_casecnt;
        [DataMember]
        public decimal MaxCasecnt
        {
            get { return max_casecnt; }
            set { this.max_casecnt = value; }
        }

        private decimal max_cube;
        [DataMember]
        public decimal MaxCube
        {
            get { return max_cube; }
            set { this.max_cube = value; }
        }

        private decimal max_weight;
        [DataMember]
        public decimal MaxWeight
        {
            get { return max_weight; }
            set { this.max_weight = value; }
        }

        private string out_loc;
        [DataMember]
        public string OutLoc
        {
            get { return out_loc; }
            set { this.out_loc = value; }
        }

        private string pick_to_loc;
        [DataMember]
        public string PickToLoc
        {
            get { return pick_to_loc; }
            set { this.pick_to_loc = value; }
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
        /// A plain string defaulting to null; this object does not enforce that zone IDs are
        /// unique.
        /// </summary>
        private string zone_id;
        [DataMember]
        public string ZoneID
        {
            get { return zone_id; }
            set { this.zone_id = value; }
        }
    }
}
