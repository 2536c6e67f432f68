/*
 * Holds one contract line as a data contract: a ContractID with an integer LineID, plus created
 * and updated audit fields, each property a plain pass-through to its private field.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a warehouse rent contract.
    /// </summary>
    [DataContract]
    public class RentWhDetailInfo
    {
        private string contract_id;
        [DataMember]
        public string ContractID
        {
            get { return contract_id; }
            set { this.contract_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Non-nullable DateTime, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// An int, so a line that was never numbered reads as 0. Nothing here keeps LineID unique
        /// within a contract or counts the lines.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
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
