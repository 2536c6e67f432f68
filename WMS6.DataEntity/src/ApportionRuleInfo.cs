/*
 * Holds one apportion rule row for DataContractSerializer, each property a direct wrapper over its
 * field with no checks. Unset strings are null, MaximumPerOver and SeqNo are 0, and both dates are
 * DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the APPORTION_RULE table.
    /// </summary>
    [DataContract]
    public class ApportionRuleInfo
    {
        /// <summary>
        /// The over-shipment switch is a string, not a bool, and any text is accepted; nothing here
        /// ties it to MaximumPerOver.
        /// </summary>
        private string allow_over_shipment;
        [DataMember]
        public string AllowOverShipment
        {
            get { return allow_over_shipment; }
            set { this.allow_over_shipment = value; }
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

        private string customer_id;
        [DataMember]
        public string CustomerID
        {
            get { return customer_id; }
            set { this.customer_id = value; }
        }

        /// <summary>
        /// Decimal with no range check: a value of 0 and an unset value look the same, and negative
        /// or very large values pass through unchanged.
        /// </summary>
        private decimal maximum_per_over;
        [DataMember]
        public decimal MaximumPerOver
        {
            get { return maximum_per_over; }
            set { this.maximum_per_over = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        /// <summary>
        /// An int that reads 0 until assigned; duplicate sequence numbers are not prevented here.
        /// </summary>
        private int seq_no;
        [DataMember]
        public int SeqNo
        {
            get { return seq_no; }
            set { this.seq_no = value; }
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
