/*
 * Represents one area together with its detail rows. AreaDetailInfos holds AreaDetailInfo objects,
 * so serializing an AreaInfo also serializes every detail in the list. The parent and each detail
 * carry their own AreaID and dates, and this class neither copies nor aligns them. All properties
 * are plain field wrappers marked [DataMember].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the AREA table.
    /// </summary>
    [DataContract]
    public class AreaInfo
    {
        /// <summary>
        /// The list starts null, not empty, so a caller must create it before adding details. The
        /// setter stores the caller's list reference, so later changes to that list show through
        /// this property.
        /// </summary>
        private List<AreaDetailInfo> areaDetailInfos;
        [DataMember]
        public List<AreaDetailInfo> AreaDetailInfos
        {
            get { return areaDetailInfos; }
            set { this.areaDetailInfos = value; }
        }

        private string area_id;
        [DataMember]
        public string AreaID
        {
            get { return area_id; }
            set { this.area_id = value; }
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

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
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
