/*
 * Groups a movement header with its detail lines and a manpower resource record into one
 * serializable object graph. The header values are flat, while MovementDetailInfos and
 * ManPowerResourceInfo are references that the serializer follows, so sending a MovementInfo sends
 * its lines and resource record too. No member is initialized, so both start out null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A movement header with its lines and the manpower used.
    /// </summary>
    [DataContract]
    public class MovementInfo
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

        /// <summary>
        /// The setter stores the given object itself, so later changes made to it through another
        /// reference show up here.
        /// </summary>
        private ManPowerResourceInfo man_power_resource_info;
        [DataMember]
        public ManPowerResourceInfo ManPowerResourceInfo
        {
            get { return man_power_resource_info; }
            set { this.man_power_resource_info = value; }
        }

        /// <summary>
        /// MovementDate is separate from CreatedDate and UpdatedDate; each of the three holds
        /// DateTime.MinValue until assigned.
        /// </summary>
        private DateTime movement_date;
        [DataMember]
        public DateTime MovementDate
        {
            get { return movement_date; }
            set { this.movement_date = value; }
        }

        /// <summary>
        /// The list starts null, not empty. Callers adding lines must create it first, and readers
        /// must null-check it before iterating. The setter keeps the caller's own list instance.
        /// </summary>
        private List<MovementDetailInfo> movement_detail_infos;
        [DataMember]
        public List<MovementDetailInfo> MovementDetailInfos
        {
            get { return movement_detail_infos; }
            set { this.movement_detail_infos = value; }
        }

        private string movement_id;
        [DataMember]
        public string MovementID
        {
            get { return movement_id; }
            set { this.movement_id = value; }
        }

        private string movement_type;
        [DataMember]
        public string MovementType
        {
            get { return movement_type; }
            set { this.movement_type = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string reason_code;
        [DataMember]
        public string ReasonCode
        {
            get { return reason_code; }
            set { this.reason_code = value; }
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
