/*
 * Describes a physical count request as start and end bounds for area, zone, location, location
 * level, owner and SKU, a non-empty-location switch, a status, audit stamps and a list of the tags
 * created for it. Each bound is an independent stored value, so nothing here checks that a start
 * does not exceed its end or that both ends of a pair are given. The tag list is held by
 * reference, stays null until assigned, and is serialized with the request as nested
 * PhysicalTagInfo members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the PHYSICAL_REQUEST table: the ranges a physical count covers, with its tags.
    /// </summary>
    [DataContract]
    public class PhysicalRequestInfo
    {
        /// <summary>
        /// The string bounds, such as AreaIdEnd and AreaIdStart, are null when unset, and the class
        /// gives null no meaning of its own.
        /// </summary>
        private string area_id_end;
        [DataMember]
        public string AreaIdEnd
        {
            get { return area_id_end; }
            set { this.area_id_end = value; }
        }

        private string area_id_start;
        [DataMember]
        public string AreaIdStart
        {
            get { return area_id_start; }
            set { this.area_id_start = value; }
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

        private string loc_end;
        [DataMember]
        public string LocEnd
        {
            get { return loc_end; }
            set { this.loc_end = value; }
        }

        /// <summary>
        /// Unlike the string bounds, the level bounds are ints, so an unset level serializes as 0
        /// rather than null and cannot be told apart from an explicit 0.
        /// </summary>
        private int loc_level_end;
        [DataMember]
        public int LocLevelEnd
        {
            get { return loc_level_end; }
            set { this.loc_level_end = value; }
        }

        private int loc_level_start;
        [DataMember]
        public int LocLevelStart
        {
            get { return loc_level_start; }
            set { this.loc_level_start = value; }
        }

        private string loc_start;
        [DataMember]
        public string LocStart
        {
            get { return loc_start; }
            set { this.loc_start = value; }
        }

        /// <summary>
        /// OnlyNonEmptyLoc is stored as a string, not a bool, so the values that turn it on are not
        /// fixed here.
        /// </summary>
        private string only_non_empty_loc;
        [DataMember]
        public string OnlyNonEmptyLoc
        {
            get { return only_non_empty_loc; }
            set { this.only_non_empty_loc = value; }
        }

        private string owner_id_end;
        [DataMember]
        public string OwnerIdEnd
        {
            get { return owner_id_end; }
            set { this.owner_id_end = value; }
        }

        private string owner_id_start;
        [DataMember]
        public string OwnerIdStart
        {
            get { return owner_id_start; }
            set { this.owner_id_start = value; }
        }

        /// <summary>
        /// Each PhysicalTagInfo carries its own PhysicalRequestID, and nothing ties the tags in
        /// PhysicalTagInfos back to this value, so the two can disagree.
        /// </summary>
        private string physical_request_id;
        [DataMember]
        public string PhysicalRequestID
        {
            get { return physical_request_id; }
            set { this.physical_request_id = value; }
        }

        /// <summary>
        /// Setting PhysicalTagInfos replaces the list reference, and readers must allow for null
        /// before iterating it.
        /// </summary>
        private List<PhysicalTagInfo> physical_tag_infos;
        [DataMember]
        public List<PhysicalTagInfo> PhysicalTagInfos
        {
            get { return physical_tag_infos; }
            set { this.physical_tag_infos = value; }
        }

        private string sku_id_end;
        [DataMember]
        public string SkuIdEnd
        {
            get { return sku_id_end; }
            set { this.sku_id_end = value; }
        }

        private string sku_id_start;
        [DataMember]
        public string SkuIdStart
        {
            get { return sku_id_start; }
            set { this.sku_id_start = value; }
        }

        /// <summary>
        /// Status is an unchecked string with no set of names defined in this class.
        /// </summary>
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
        /// Like CreatedDate, UpdatedDate is non-nullable and reads DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        private string zone_id_end;
        [DataMember]
        public string ZoneIdEnd
        {
            get { return zone_id_end; }
            set { this.zone_id_end = value; }
        }

        private string zone_id_start;
        [DataMember]
        public string ZoneIdStart
        {
            get { return zone_id_start; }
            set { this.zone_id_start = value; }
        }
    }
}
