/*
 * Links one delivery order to a dispatch as a numbered line, carried as a data contract whose
 * properties simply store and return private fields. DispatchID, LineID and DeliveryOrderID are
 * the identifying values; the rest are audit fields and an IsActive string.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DISPATCH_DETAIL table.
    /// </summary>
    [DataContract]
    public class DispatchDetailInfo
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
        /// DeliveryOrderID refers to a DeliveryOrderInfo by value only; no object reference is
        /// held, so a missing or mistyped ID is not detected here.
        /// </summary>
        private string delivery_order_id;
        [DataMember]
        public string DeliveryOrderID
        {
            get { return delivery_order_id; }
            set { this.delivery_order_id = value; }
        }

        private string dispatch_id;
        [DataMember]
        public string DispatchID
        {
            get { return dispatch_id; }
            set { this.dispatch_id = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LineID defaults to 0 when it has not been assigned.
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
