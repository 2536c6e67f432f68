/*
 * Holds one delivery order header together with its detail lines as a data contract, so a header
 * and its lines travel through a single serialization call. Every property is a plain pass-through
 * to a private field; the only nested data is DeliveryOrderDetailInfos, whose items are written
 * using DeliveryOrderDetailInfo's own contract. The many DateTime members default to
 * DateTime.MinValue and the string members to null, so a caller must assign each value it wants
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the DELIVERY_ORDER table.
    /// </summary>
    [DataContract]
    public class DeliveryOrderInfo
    {
        /// <summary>
        /// ActualShipDate is a non-nullable DateTime, so an order that has not shipped still
        /// carries a value: DateTime.MinValue unless something else is assigned.
        /// </summary>
        private DateTime actual_ship_date;
        [DataMember]
        public DateTime ActualShipDate
        {
            get { return actual_ship_date; }
            set { this.actual_ship_date = value; }
        }

        private string billing_type;
        [DataMember]
        public string BillingType
        {
            get { return billing_type; }
            set { this.billing_type = value; }
        }

        /// <summary>
        /// CAddress, CContact1, CName and CTel1 are free strings; this class applies no format or
        /// length checks to them.
        /// </summary>
        private string c_address;
        [DataMember]
        public string CAddress
        {
            get { return c_address; }
            set { this.c_address = value; }
        }

        private string c_contact1;
        [DataMember]
        public string CContact1
        {
            get { return c_contact1; }
            set { this.c_contact1 = value; }
        }

        private string c_name;
        [DataMember]
        public string CName
        {
            get { return c_name; }
            set { this.c_name = value; }
        }

        private string c_tel1;
        [DataMember]
        public string CTel1
        {
            get { return c_tel1; }
            set { this.c_tel1 = value; }
        }

        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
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

        private string delivery_loc_id;
        [DataMember]
        public string DeliveryLocID
        {
            get { return delivery_loc_id; }
            set { this.delivery_loc_id = value; }
        }

        /// <summary>
        /// The getter hands out the stored list itself, not a copy, so adding or removing lines
        /// through it changes this header directly. The field starts null, so a header built in
        /// code has no list until one is assigned, and callers must check for null before
        /// iterating. After deserialization the field is null if the member was absent, and an
        /// empty list if the member was present with no items.
        /// </summary>
        private List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos;
        [DataMember]
        public List<DeliveryOrderDetailInfo> DeliveryOrderDetailInfos
        {
            get { return deliveryOrderDetailInfos; }
            set { this.deliveryOrderDetailInfos = value; }
        }

        /// <summary>
        /// Each detail line repeats this key in its own DeliveryOrderID; assigning a new value here
        /// does not update lines already in the list.
        /// </summary>
        private string delivery_order_id;
        [DataMember]
        public string DeliveryOrderID
        {
            get { return delivery_order_id; }
            set { this.delivery_order_id = value; }
        }

        private string delivery_order_type;
        [DataMember]
        public string DeliveryOrderType
        {
            get { return delivery_order_type; }
            set { this.delivery_order_type = value; }
        }

        private string departure;
        [DataMember]
        public string Departure
        {
            get { return departure; }
            set { this.departure = value; }
        }

        private string destination;
        [DataMember]
        public string Destination
        {
            get { return destination; }
            set { this.destination = value; }
        }

        /// <summary>
        /// DocType and DeliveryOrderType are separate strings; this class neither relates nor
        /// validates either one.
        /// </summary>
        private string doc_type;
        [DataMember]
        public string DocType
        {
            get { return doc_type; }
            set { this.doc_type = value; }
        }

        private string end_loc_addr;
        [DataMember]
        public string EndLocAddr
        {
            get { return end_loc_addr; }
            set { this.end_loc_addr = value; }
        }

        /// <summary>
        /// EntrustDate, ExpectArrivalDate and RequestedShipDate cannot be null, so "not set"
        /// appears as DateTime.MinValue, and no ordering among these dates is checked here.
        /// </summary>
        private DateTime entrust_date;
        [DataMember]
        public DateTime EntrustDate
        {
            get { return entrust_date; }
            set { this.entrust_date = value; }
        }

        private DateTime expect_arrival_date;
        [DataMember]
        public DateTime ExpectArrivalDate
        {
            get { return expect_arrival_date; }
            set { this.expect_arrival_date = value; }
        }

        private string extern_order_id;
        [DataMember]
        public string ExternOrderID
        {
            get { return extern_order_id; }
            set { this.extern_order_id = value; }
        }

        /// <summary>
        /// The wire name is ExternOrderId2, with a lowercase 'd' unlike ExternOrderID above;
        /// element names are matched case-sensitively, so the two spellings are not
        /// interchangeable.
        /// </summary>
        private string extern_order_id2;
        [DataMember]
        public string ExternOrderId2
        {
            get { return extern_order_id2; }
            set { this.extern_order_id2 = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string payment_type;
        [DataMember]
        public string PaymentType
        {
            get { return payment_type; }
            set { this.payment_type = value; }
        }

        private string pickup_loc_id;
        [DataMember]
        public string PickupLocID
        {
            get { return pickup_loc_id; }
            set { this.pickup_loc_id = value; }
        }

        private string pickup_type;
        [DataMember]
        public string PickupType
        {
            get { return pickup_type; }
            set { this.pickup_type = value; }
        }

        /// <summary>
        /// Receipted, like IsActive, is a string flag rather than a bool, so any text or null
        /// passes through unchanged.
        /// </summary>
        private string receipted;
        [DataMember]
        public string Receipted
        {
            get { return receipted; }
            set { this.receipted = value; }
        }

        private DateTime requested_ship_date;
        [DataMember]
        public DateTime RequestedShipDate
        {
            get { return requested_ship_date; }
            set { this.requested_ship_date = value; }
        }

        private string start_loc_addr;
        [DataMember]
        public string StartLocAddr
        {
            get { return start_loc_addr; }
            set { this.start_loc_addr = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string transfer_type;
        [DataMember]
        public string TransferType
        {
            get { return transfer_type; }
            set { this.transfer_type = value; }
        }

        /// <summary>
        /// The header carries only Udf1, whereas each detail line carries Udf1 through Udf10.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// Nothing here sets UpdatedDate when other properties change; it reflects only what a
        /// caller assigned, or DateTime.MinValue if nothing was assigned.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
