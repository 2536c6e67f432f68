/*
 * Models a purchase order header and its lines as one data contract, with the lines in
 * PurchaseOrderDetailInfos so that a single serialized object carries the whole order. It groups
 * identifiers and type, vendor name and contact details, shipping terms and places, dates and ten
 * user-defined strings, each as an unchecked get/set over a private field. Only the [DataMember]
 * properties are serialized, under their property names and in ordinal name order. The contract
 * namespace follows WMS6.DataEntity, so moving or renaming the class changes what clients
 * exchange.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the PURCHASE_ORDER table with its lines.
    /// </summary>
    [DataContract]
    public class PurchaseOrderInfo
    {
        private string carrier;
        [DataMember]
        public string Carrier
        {
            get { return carrier; }
            set { this.carrier = value; }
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
        /// DestCountry and SrcCountry, like VendorCountry, are unchecked strings with no code
        /// format enforced.
        /// </summary>
        private string dest_country;
        [DataMember]
        public string DestCountry
        {
            get { return dest_country; }
            set { this.dest_country = value; }
        }

        private string external_po_id;
        [DataMember]
        public string ExternalPoID
        {
            get { return external_po_id; }
            set { this.external_po_id = value; }
        }

        /// <summary>
        /// The serialized member name is exactly ExternalPoId2, with a lower-case d unlike
        /// ExternalPoID, so clients must use that spelling and renaming the property would change
        /// the contract. In ordinal order it follows ExternalPoID because 'D' sorts before 'd'.
        /// </summary>
        private string external_po_id2;
        [DataMember]
        public string ExternalPoId2
        {
            get { return external_po_id2; }
            set { this.external_po_id2 = value; }
        }

        /// <summary>
        /// IncoTerms and PaymentTerm are free strings; the class does not restrict them to any code
        /// list.
        /// </summary>
        private string inco_terms;
        [DataMember]
        public string IncoTerms
        {
            get { return inco_terms; }
            set { this.inco_terms = value; }
        }

        /// <summary>
        /// IsActive is a string, not a bool, so any text is accepted; readers must compare against
        /// the exact values writers use.
        /// </summary>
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

        private string payment_term;
        [DataMember]
        public string PaymentTerm
        {
            get { return payment_term; }
            set { this.payment_term = value; }
        }

        private string place_of_delivery;
        [DataMember]
        public string PlaceOfDelivery
        {
            get { return place_of_delivery; }
            set { this.place_of_delivery = value; }
        }

        private string place_of_discharge;
        [DataMember]
        public string PlaceOfDischarge
        {
            get { return place_of_discharge; }
            set { this.place_of_discharge = value; }
        }

        private string place_of_loading;
        [DataMember]
        public string PlaceOfLoading
        {
            get { return place_of_loading; }
            set { this.place_of_loading = value; }
        }

        /// <summary>
        /// PoDate and RequestDeliveryDate are DateTime, not nullable, so a date that was never set
        /// reads DateTime.MinValue. A check such as PoDate == DateTime.MinValue is how code tells
        /// an unset date from a real one.
        /// </summary>
        private DateTime po_date;
        [DataMember]
        public DateTime PoDate
        {
            get { return po_date; }
            set { this.po_date = value; }
        }

        private string po_group;
        [DataMember]
        public string PoGroup
        {
            get { return po_group; }
            set { this.po_group = value; }
        }

        /// <summary>
        /// PoID is not copied into the lines: each PurchaseOrderDetailInfo has its own PoID, which
        /// callers must set to match this one.
        /// </summary>
        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        private string po_type;
        [DataMember]
        public string PoType
        {
            get { return po_type; }
            set { this.po_type = value; }
        }

        /// <summary>
        /// The list is null on a new object and after deserializing a message that omits it,
        /// because DataContractSerializer creates the object without running constructors or
        /// initializers, so assign a list before adding lines. The setter keeps the caller's list
        /// reference, so later edits to that list change this order's lines.
        /// </summary>
        private List<PurchaseOrderDetailInfo> purchase_order_detail_infos;
        [DataMember]
        public List<PurchaseOrderDetailInfo> PurchaseOrderDetailInfos
        {
            get { return purchase_order_detail_infos; }
            set { this.purchase_order_detail_infos = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private DateTime request_delivery_date;
        [DataMember]
        public DateTime RequestDeliveryDate
        {
            get { return request_delivery_date; }
            set { this.request_delivery_date = value; }
        }

        private string src_country;
        [DataMember]
        public string SrcCountry
        {
            get { return src_country; }
            set { this.src_country = value; }
        }

        /// <summary>
        /// Status is free text held independently of each line's Status; the class does not roll
        /// line statuses up into it.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string trans_mode;
        [DataMember]
        public string TransMode
        {
            get { return trans_mode; }
            set { this.trans_mode = value; }
        }

        /// <summary>
        /// The ten Udf strings are declared in ordinal name order, Udf1, Udf10, Udf2 and so on,
        /// matching the serializer's default order. Each is stored as given, with no length limit.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        /// <summary>
        /// No setter here sets UpdatedBy or UpdatedDate, so code that changes the order must set
        /// them itself.
        /// </summary>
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
        /// The vendor address and contact fields are stored as given. The class does not fill them
        /// from VendorID, and changing VendorID leaves them as they were.
        /// </summary>
        private string vendor_address;
        [DataMember]
        public string VendorAddress
        {
            get { return vendor_address; }
            set { this.vendor_address = value; }
        }

        private string vendor_city;
        [DataMember]
        public string VendorCity
        {
            get { return vendor_city; }
            set { this.vendor_city = value; }
        }

        private string vendor_contact;
        [DataMember]
        public string VendorContact
        {
            get { return vendor_contact; }
            set { this.vendor_contact = value; }
        }

        private string vendor_country;
        [DataMember]
        public string VendorCountry
        {
            get { return vendor_country; }
            set { this.vendor_country = value; }
        }

        private string vendor_email;
        [DataMember]
        public string VendorEmail
        {
            get { return vendor_email; }
            set { this.vendor_email = value; }
        }

        private string vendor_fax;
        [DataMember]
        public string VendorFax
        {
            get { return vendor_fax; }
            set { this.vendor_fax = value; }
        }

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }

        private string vendor_name;
        [DataMember]
        public string VendorName
        {
            get { return vendor_name; }
            set { this.vendor_name = value; }
        }

        private string vendor_phone;
        [DataMember]
        public string VendorPhone
        {
            get { return vendor_phone; }
            set { this.vendor_phone = value; }
        }

        private string vendor_prov;
        [DataMember]
        public string VendorProv
        {
            get { return vendor_prov; }
            set { this.vendor_prov = value; }
        }

        private string vendor_ref;
        [DataMember]
        public string VendorRef
        {
            get { return vendor_ref; }
            set { this.vendor_ref = value; }
        }

        private string vendor_zip;
        [DataMember]
        public string VendorZip
        {
            get { return vendor_zip; }
            set { this.vendor_zip = value; }
        }

        /// <summary>
        /// Vessel and Voyage, like TransMode and the Place members, are free strings with no check.
        /// </summary>
        private string vessel;
        [DataMember]
        public string Vessel
        {
            get { return vessel; }
            set { this.vessel = value; }
        }

        private string voyage;
        [DataMember]
        public string Voyage
        {
            get { return voyage; }
            set { this.voyage = value; }
        }
    }
}
