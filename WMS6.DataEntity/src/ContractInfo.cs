/*
 * Bundles a contract header with its related data as a DataContract: the contract's own fields sit
 * beside a single AttachInfo object and a list of RentWhDetailInfo rows. All members are plain
 * get/set properties over private fields and are serialized through their DataMember attributes.
 * As a result, the nested object and the list travel with the contract in one message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CONTRACT table.
    /// </summary>
    [DataContract]
    public class ContractInfo
    {
        /// <summary>
        /// Despite the plural name, AttachInfos holds one AttachInfo reference, not a collection;
        /// it stays null unless a caller assigns it.
        /// </summary>
        private AttachInfo attachInfos;
        [DataMember]
        public AttachInfo AttachInfos
        {
            get { return attachInfos; }
            set { this.attachInfos = value; }
        }

        private string contract_id;
        [DataMember]
        public string ContractID
        {
            get { return contract_id; }
            set { this.contract_id = value; }
        }

        private string contract_type;
        [DataMember]
        public string ContractType
        {
            get { return contract_type; }
            set { this.contract_type = value; }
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
        /// Deposit is a decimal and reads as 0 when not set.
        /// </summary>
        private decimal deposit;
        [DataMember]
        public decimal Deposit
        {
            get { return deposit; }
            set { this.deposit = value; }
        }

        /// <summary>
        /// StartTime and EndTime are independent DateTime values. The class does not check that
        /// StartTime comes before EndTime, and either reads as DateTime.MinValue when never set.
        /// </summary>
        private DateTime end_time;
        [DataMember]
        public DateTime EndTime
        {
            get { return end_time; }
            set { this.end_time = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string is_audit;
        [DataMember]
        public string IsAudit
        {
            get { return is_audit; }
            set { this.is_audit = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// The class never creates this list, so it is null until assigned, and code that loops
        /// over RentWhDetailInfos needs a null check. The setter stores the reference it receives,
        /// so later changes to that list show through this property.
        /// </summary>
        private List<RentWhDetailInfo> rentWhDetailInfos;
        [DataMember]
        public List<RentWhDetailInfo> RentWhDetailInfos
        {
            get { return rentWhDetailInfos; }
            set { this.rentWhDetailInfos = value; }
        }

        private DateTime start_time;
        [DataMember]
        public DateTime StartTime
        {
            get { return start_time; }
            set { this.start_time = value; }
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
