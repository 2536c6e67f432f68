/*
 * Holds one LANE row as a serializable value object: the fields are private, and the public
 * properties, each marked [DataMember], pass values straight through. Because the attributes sit
 * on the properties, renaming a property renames its element in serialized data, while renaming a
 * field changes nothing on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LANE table.
    /// </summary>
    [DataContract]
    public class LaneInfo
    {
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

        private string door;
        [DataMember]
        public string Door
        {
            get { return door; }
            set { this.door = value; }
        }

        private string lane_id;
        [DataMember]
        public string LaneID
        {
            get { return lane_id; }
            set { this.lane_id = value; }
        }

        /// <summary>
        /// LaneSeq is an int, so an unset value reads as 0 and cannot be told apart from an
        /// explicit sequence of 0.
        /// </summary>
        private int lane_seq;
        [DataMember]
        public int LaneSeq
        {
            get { return lane_seq; }
            set { this.lane_seq = value; }
        }

        /// <summary>
        /// LaneType, OhType, OwnerID and SkuID are free strings; nothing in this class checks them
        /// against each other or against any other table.
        /// </summary>
        private string lane_type;
        [DataMember]
        public string LaneType
        {
            get { return lane_type; }
            set { this.lane_type = value; }
        }

        private string oh_type;
        [DataMember]
        public string OhType
        {
            get { return oh_type; }
            set { this.oh_type = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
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

        /// <summary>
        /// A DateTime member missing from incoming data keeps DateTime.MinValue, since DataMember
        /// defaults to IsRequired false.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
