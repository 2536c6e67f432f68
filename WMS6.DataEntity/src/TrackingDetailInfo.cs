/*
 * Carries one tracking entry as a data-contract object: a tracking ID, the DeliveryOrderID and
 * BolID it refers to, the tracking date and audit fields. Every property stores and returns its
 * own field, with no lookups or checks.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the TRACKING_DETAIL table.
    /// </summary>
    [DataContract]
    public class TrackingDetailInfo
    {
        private string bol_id;
        [DataMember]
        public string BolID
        {
            get { return bol_id; }
            set { this.bol_id = value; }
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
        /// DeliveryOrderID and BolID are held only as strings, and the class does not load the
        /// referenced order or check that either ID exists.
        /// </summary>
        private string delivery_order_id;
        [DataMember]
        public string DeliveryOrderID
        {
            get { return delivery_order_id; }
            set { this.delivery_order_id = value; }
        }

        /// <summary>
        /// TrackingDate is separate from CreatedDate, and neither is filled automatically, so an
        /// unset one reads as DateTime.MinValue. A record created later than its tracking date is
        /// stored as given.
        /// </summary>
        private DateTime tracking_date;
        [DataMember]
        public DateTime TrackingDate
        {
            get { return tracking_date; }
            set { this.tracking_date = value; }
        }

        private string tracking_id;
        [DataMember]
        public string TrackingID
        {
            get { return tracking_id; }
            set { this.tracking_id = value; }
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
