/*
 * Holds one rotation rule record for transfer as a WCF data contract. Every public property
 * carries DataMember, so the DataContractSerializer writes and reads exactly these twelve values
 * under their property names; the private fields behind them are not serialized directly. The
 * rule's detail rows travel inside the same object as a list, which the full constructor leaves
 * unset. No member validates or converts anything; values come back exactly as they were set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// No DataMember sets Name or Order, so the wire names are the property names and members are
    /// written in alphabetical order. Renaming a property therefore changes the contract seen by
    /// the other side.
    /// </summary>
    [DataContract]
    public class RotationRuleInfo
    {
        private int rowID;
        private string whID;
        private string rotationRuleID;
        private string descr;
        private string isActive;
        private string systemCreated;
        private byte[] ts;
        private string createdBy;
        private DateTime createdDate;
        private string updatedBy;
        private DateTime updatedDate;
        /// <summary>
        /// Stays null until assigned through its property. Neither constructor creates an empty
        /// list, so callers must check for null before iterating.
        /// </summary>
        private List<RotationRuleDetailInfo> rotationRuleDetailInfo;

        [DataMember]
        public int RowID
        {
            get { return this.rowID; }
            set { this.rowID = value; }
        }

        [DataMember]
        public string WhID
        {
            get { return this.whID; }
            set { this.whID = value; }
        }

        [DataMember]
        public string RotationRuleID
        {
            get { return this.rotationRuleID; }
            set { this.rotationRuleID = value; }
        }

        [DataMember]
        public string Descr
        {
            get { return this.descr; }
            set { this.descr = value; }
        }

        [DataMember]
        public string IsActive
        {
            get { return this.isActive; }
            set { this.isActive = value; }
        }

        [DataMember]
        public string SystemCreated
        {
            get { return this.systemCreated; }
            set { this.systemCreated = value; }
        }

        [DataMember]
        public byte[] Ts
        {
            // The setter stores the array reference as given, not a copy, so later changes the
            // caller makes to that array show through this property.
            get { return this.ts; }
            set { this.ts = value; }
        }

        [DataMember]
        public string CreatedBy
        {
            get { return this.createdBy; }
            set { this.createdBy = value; }
        }

        [DataMember]
        public DateTime CreatedDate
        {
            get { return this.createdDate; }
            set { this.createdDate = value; }
        }

        [DataMember]
        public string UpdatedBy
        {
            get { return this.updatedBy; }
            set { this.updatedBy = value; }
        }

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return this.updatedDate; }
            set { this.updatedDate = value; }
        }

        [DataMember]
        public List<RotationRuleDetailInfo> RotationRuleDetailInfo
        {
            get { return this.rotationRuleDetailInfo; }
            set { this.rotationRuleDetailInfo = value; }
        }

        /// <summary>
        /// Leaves every field at its default: null strings and list, RowID 0, and DateTime.MinValue
        /// for both dates.
        /// </summary>
        public RotationRuleInfo() { }

        /// <summary>
        /// Copies each argument into the matching property in parameter order. The detail list is
        /// not a parameter, so after this call RotationRuleDetailInfo is still null.
        /// </summary>
        public RotationRuleInfo(int rowid, string wh_id, string rotation_rule_id, string descr, string is_active, string system_created, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.RotationRuleID = rotation_rule_id;
            this.Descr = descr;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
