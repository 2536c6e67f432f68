/*
 * Groups a cycle-count release header with its tags as a DataContract. The header holds the
 * release identifier, criteria identifier, release date, status and audit fields. A list of
 * CycleCountTagInfo rows is serialized with the header in one message. Properties are plain
 * pass-throughs to private fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CYCLE_COUNT_RELEASE table.
    /// </summary>
    [DataContract]
    public class CycleCountReleaseInfo
    {
        /// <summary>
        /// CcCriteriaID is a string key; the class holds no reference to a CycleCountCriteriaInfo
        /// object.
        /// </summary>
        private string cc_criteria_id;
        [DataMember]
        public string CcCriteriaID
        {
            get { return cc_criteria_id; }
            set { this.cc_criteria_id = value; }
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

        /// <summary>
        /// The tag list is null until a caller assigns one. The setter keeps the caller's list
        /// reference, so changes made to that list later show through this property.
        /// </summary>
        private List<CycleCountTagInfo> cycleCountTagInfos;
        [DataMember]
        public List<CycleCountTagInfo> CycleCountTagInfos
        {
            get { return cycleCountTagInfos; }
            set { this.cycleCountTagInfos = value; }
        }

        private DateTime release_date;
        [DataMember]
        public DateTime ReleaseDate
        {
            get { return release_date; }
            set { this.release_date = value; }
        }

        private string release_id;
        [DataMember]
        public string ReleaseID
        {
            get { return release_id; }
            set { this.release_id = value; }
        }

        /// <summary>
        /// Status is free text, and the class defines no allowed values or transitions.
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

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
