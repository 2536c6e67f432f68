/*
 * Models a proof-of-delivery header as a data contract that nests its lines: PodDetailInfos holds
 * PodDetailInfo objects, so one serialized PodInfo carries the header and all its lines. All
 * properties are unchecked get/set wrappers over private fields, and only the [DataMember]
 * properties are serialized, each under its property name. The contract name comes from the class
 * name and its namespace from WMS6.DataEntity. Renaming the class, a property or the namespace
 * therefore changes what clients must send, while renaming a backing field does not.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the POD table (proof of delivery) with its lines.
    /// </summary>
    [DataContract]
    public class PodInfo
    {
        private string bol_id;
        [DataMember]
        public string BolID
        {
            get { return bol_id; }
            set { this.bol_id = value; }
        }

        /// <summary>
        /// CAddress, CPhone and Contact are free strings with no format or length check, so any
        /// validation has to happen before they are stored or sent.
        /// </summary>
        private string c_address;
        [DataMember]
        public string CAddress
        {
            get { return c_address; }
            set { this.c_address = value; }
        }

        private string c_phone;
        [DataMember]
        public string CPhone
        {
            get { return c_phone; }
            set { this.c_phone = value; }
        }

        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string contact;
        [DataMember]
        public string Contact
        {
            get { return contact; }
            set { this.contact = value; }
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

        private string customer_name;
        [DataMember]
        public string CustomerName
        {
            get { return customer_name; }
            set { this.customer_name = value; }
        }

        private string delivery_id;
        [DataMember]
        public string DeliveryID
        {
            get { return delivery_id; }
            set { this.delivery_id = value; }
        }

        /// <summary>
        /// DriverID, EquipmentID and CarrierID are plain strings that the class neither looks up
        /// nor checks.
        /// </summary>
        private string driver_id;
        [DataMember]
        public string DriverID
        {
            get { return driver_id; }
            set { this.driver_id = value; }
        }

        private string equipment_id;
        [DataMember]
        public string EquipmentID
        {
            get { return equipment_id; }
            set { this.equipment_id = value; }
        }

        /// <summary>
        /// ExceptArriverdDate is the member name exactly as it appears in serialized messages,
        /// spelling included, so changing it breaks clients that send or read that name. Like the
        /// other DateTime members, it reads DateTime.MinValue when never set.
        /// </summary>
        private DateTime except_arriverd_date;
        [DataMember]
        public DateTime ExceptArriverdDate
        {
            get { return except_arriverd_date; }
            set { this.except_arriverd_date = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pickup_type;
        [DataMember]
        public string PickupType
        {
            get { return pickup_type; }
            set { this.pickup_type = value; }
        }

        /// <summary>
        /// The list starts null on a new object, so code must assign a list before calling Add. A
        /// field initializer would not help incoming messages, because DataContractSerializer
        /// creates objects without running constructors or initializers. A message that omits this
        /// member leaves it null, while one with an empty list yields an empty list. The setter
        /// stores the reference it is given, so later changes to the caller's list show up here.
        /// </summary>
        private List<PodDetailInfo> pod_detail_infos;
        [DataMember]
        public List<PodDetailInfo> PodDetailInfos
        {
            get { return pod_detail_infos; }
            set { this.pod_detail_infos = value; }
        }

        private string pod_id;
        [DataMember]
        public string PodID
        {
            get { return pod_id; }
            set { this.pod_id = value; }
        }

        private string signed_by;
        [DataMember]
        public string SignedBy
        {
            get { return signed_by; }
            set { this.signed_by = value; }
        }

        /// <summary>
        /// SignedDate is DateTime, not DateTime?, so an unset value reads DateTime.MinValue. Code
        /// testing whether a POD was signed must compare against that value, not against null.
        /// </summary>
        private DateTime signed_date;
        [DataMember]
        public DateTime SignedDate
        {
            get { return signed_date; }
            set { this.signed_date = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string transport_mode;
        [DataMember]
        public string TransportMode
        {
            get { return transport_mode; }
            set { this.transport_mode = value; }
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
