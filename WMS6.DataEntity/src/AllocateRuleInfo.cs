/*
 * Describes an allocation rule for a warehouse: its identity, a description, string-typed active
 * and system-created flags, the Ts byte array, audit user and timestamp fields, and a list of
 * AllocateRuleDetailInfo entries. The full constructor copies every scalar value straight into its
 * property without validation. Whoever builds the object attaches the detail list separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class AllocateRuleInfo
    {
        /// <summary>
        /// RowID
        /// </summary>
        [DataMember]
        public Int32 RowID { get; set; }
        
        /// <summary>
        /// Wh
        /// </summary>
        [DataMember]
        public String WhID { get; set; }
        
        /// <summary>
        /// Allocate Rule ID
        /// </summary>
        [DataMember]
        public String AllocateRuleID { get; set; }
        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public String Descr { get; set; }
        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public String IsActive { get; set; }
        /// <summary>
        /// System Created
        /// </summary>
        [DataMember]
        public String SystemCreated { get; set; }
        /// <summary>
        /// ts
        /// </summary>
        [DataMember]
        public byte[] Ts { get; set; }
        /// <summary>
        /// Created By
        /// </summary>
        [DataMember]
        public String CreatedBy { get; set; }
        /// <summary>
        /// Created Date
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Updated By
        /// </summary>
        [DataMember]
        public String UpdatedBy { get; set; }
        /// <summary>
        /// Updated Date
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }
        /// <summary>
        /// AllocateRuleDetailInfo
        /// </summary>

        [DataMember]
        public List<AllocateRuleDetailInfo> AllocateRuleDetailInfo { get; set; }
        /// <summary>
        /// 空構造
        /// </summary>
        public AllocateRuleInfo()
        { }

        /// <summary>
        /// Sets every member except the AllocateRuleDetailInfo list, which stays null. With the
        /// parameterless constructor, the DateTime members instead keep DateTime.MinValue until
        /// assigned.
        /// </summary>
        public AllocateRuleInfo(Int32 rowid, String wh_id, String allocate_rule_id, String descr, String is_active, 
            String system_created, byte[] ts, 
            String created_by, DateTime created_date, String updated_by, DateTime updated_date)
        {
            RowID = rowid;
            WhID = wh_id;
            AllocateRuleID = allocate_rule_id;
            Descr = descr;
            // IsActive and SystemCreated are kept as strings, so whatever value the caller passes
            // is stored unchanged.
            IsActive = is_active;
            SystemCreated = system_created;
            // Stores the caller's array reference rather than a copy, so later changes to that
            // array show through Ts.
            Ts = ts;
            CreatedBy = created_by;
            CreatedDate = created_date;
            UpdatedBy = updated_by;
            UpdatedDate = updated_date;
        }
    }
}
