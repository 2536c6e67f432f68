/*
 * Carries one ITEM_NO row as a data contract; every property only reads or writes its own backing
 * field. Unset strings are null and unset DateTime members are DateTime.MinValue, so code that
 * needs to spot a date that was never filled has to compare against that value.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the ITEM_NO table.
    /// </summary>
    [DataContract]
    public class ItemNoInfo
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

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// IsActive is held as a string, not a bool; this class neither restricts nor interprets
        /// its content.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string item_no_id;
        [DataMember]
        public string ItemNoID
        {
            get { return item_no_id; }
            set { this.item_no_id = value; }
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
        /// WhID is stored as given; nothing here ties it to ItemNoID or checks that either one is
        /// set.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
