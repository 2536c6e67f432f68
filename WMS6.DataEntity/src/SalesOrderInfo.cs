/*
 * Describes a sales order header together with its lines as one data contract. Each property
 * stores and returns its private field unchanged, and the lines are held in SalesOrderDetailInfos,
 * which DataContractSerializer writes as a nested collection of SalesOrderDetailInfo contracts.
 * The header repeats fields that the lines also carry, such as OrderID, ExternOrderID, OwnerID,
 * OpenQty, Udf1 to Udf10 and WhID, and nothing here keeps those copies in agreement. Members are
 * serialized under their property names, so renaming one changes the contract that other clients
 * see.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A sales order header with its lines.
    /// </summary>
    [DataContract]
    public class SalesOrderInfo
    {
        /// <summary>
        /// ActualShipDate, like every DateTime in this class, is non-nullable. A date that was
        /// never set reads DateTime.MinValue rather than null, so the only way to detect an absent
        /// date is to compare against that value.
        /// </summary>
        private DateTime actual_ship_date;
        [DataMember]
        public DateTime ActualShipDate
        {
            get { return actual_ship_date; }
            set { this.actual_ship_date = value; }
        }

        /// <summary>
        /// The B-prefixed fields form one address and contact group, stored as independent strings
        /// with no format checks on phone, fax, email or zip.
        /// </summary>
        private string b_address;
        [DataMember]
        public string BAddress
        {
            get { return b_address; }
            set { this.b_address = value; }
        }

        private string b_city;
        [DataMember]
        public string BCity
        {
            get { return b_city; }
            set { this.b_city = value; }
        }

        private string b_company;
        [DataMember]
        public string BCompany
        {
            get { return b_company; }
            set { this.b_company = value; }
        }

        /// <summary>
        /// Contacts, emails, faxes and phones come in numbered pairs. The second of each pair is a
        /// separate field and is not filled from the first.
        /// </summary>
        private string b_contact1;
        [DataMember]
        public string BContact1
        {
            get { return b_contact1; }
            set { this.b_contact1 = value; }
        }

        private string b_contact2;
        [DataMember]
        public string BContact2
        {
            get { return b_contact2; }
            set { this.b_contact2 = value; }
        }

        private string b_country;
        [DataMember]
        public string BCountry
        {
            get { return b_country; }
            set { this.b_country = value; }
        }

        /// <summary>
        /// BCountry and BCountryCode are separate strings; setting one does not derive or check the
        /// other.
        /// </summary>
        private string b_country_code;
        [DataMember]
        public string BCountryCode
        {
            get { return b_country_code; }
            set { this.b_country_code = value; }
        }

        private string b_email1;
        [DataMember]
        public string BEmail1
        {
            get { return b_email1; }
            set { this.b_email1 = value; }
        }

        private string b_email2;
        [DataMember]
        public string BEmail2
        {
            get { return b_email2; }
            set { this.b_email2 = value; }
        }

        private string b_fax1;
        [DataMember]
        public string BFax1
        {
            get { return b_fax1; }
            set { this.b_fax1 = value; }
        }

        private string b_fax2;
        [DataMember]
        public string BFax2
        {
            get { return b_fax2; }
            set { this.b_fax2 = value; }
        }

        private string b_phone1;
        [DataMember]
        public string BPhone1
        {
            get { return b_phone1; }
            set { this.b_phone1 = value; }
        }

        private string b_phone2;
        [DataMember]
        public string BPhone2
        {
            get { return b_phone2; }
            set { this.b_phone2 = value; }
        }

        /// <summary>
        /// This group keeps its region in BState, while the C and carrier groups use CProv and
        /// CarrierProv. Code that copies one group into another has to map that field by hand.
        /// </summary>
        private string b_state;
        [DataMember]
        public string BState
        {
            get { return b_state; }
            set { this.b_state = value; }
        }

        /// <summary>
        /// BVat is free text like the rest of the group, and no format is enforced here.
        /// </summary>
        private string b_vat;
        [DataMember]
        public string BVat
        {
            get { return b_vat; }
            set { this.b_vat = value; }
        }

        private string b_zip;
        [DataMember]
        public string BZip
        {
            get { return b_zip; }
            set { this.b_zip = value; }
        }

        /// <summary>
        /// BillToID sits beside the B fields but does not fill them; changing BillToID leaves
        /// BAddress and the rest of the group as they were.
        /// </summary>
        private string bill_to_id;
        [DataMember]
        public string BillToID
        {
            get { return bill_to_id; }
            set { this.bill_to_id = value; }
        }

        /// <summary>
        /// The C-prefixed fields mirror the B group one for one, except that CProv takes the place
        /// of BState; each is an independent string.
        /// </summary>
        private string c_address;
        [DataMember]
        public string CAddress
        {
            get { return c_address; }
            set { this.c_address = value; }
        }

        private string c_city;
        [DataMember]
        public string CCity
        {
            get { return c_city; }
            set { this.c_city = value; }
        }

        private string c_company;
        [DataMember]
        public string CCompany
        {
            get { return c_company; }
            set { this.c_company = value; }
        }

        private string c_contact1;
        [DataMember]
        public string CContact1
        {
            get { return c_contact1; }
            set { this.c_contact1 = value; }
        }

        private string c_contact2;
        [DataMember]
        public string CContact2
        {
            get { return c_contact2; }
            set { this.c_contact2 = value; }
        }

        private string c_country;
        [DataMember]
        public string CCountry
        {
            get { return c_country; }
            set { this.c_country = value; }
        }

        private string c_country_code;
        [DataMember]
        public string CCountryCode
        {
            get { return c_country_code; }
            set { this.c_country_code = value; }
        }

        private string c_email1;
        [DataMember]
        public string CEmail1
        {
            get { return c_email1; }
            set { this.c_email1 = value; }
        }

        private string c_email2;
        [DataMember]
        public string CEmail2
        {
            get { return c_email2; }
            set { this.c_email2 = value; }
        }

        private string c_fax1;
        [DataMember]
        public string CFax1
        {
            get { return c_fax1; }
            set { this.c_fax1 = value; }
        }

        private string c_fax2;
        [DataMember]
        public string CFax2
        {
            get { return c_fax2; }
            set { this.c_fax2 = value; }
        }

        private string c_phone1;
        [DataMember]
        public string CPhone1
        {
            get { return c_phone1; }
            set { this.c_phone1 = value; }
        }

        private string c_phone2;
        [DataMember]
        public string CPhone2
        {
            get { return c_phone2; }
            set { this.c_phone2 = value; }
        }

        /// <summary>
        /// CProv is filled independently of CCountry and CCountryCode, and no list of regions is
        /// checked.
        /// </summary>
        private string c_prov;
        [DataMember]
        public string CProv
        {
            get { return c_prov; }
            set { this.c_prov = value; }
        }

        private string c_vat;
        [DataMember]
        public string CVat
        {
            get { return c_vat; }
            set { this.c_vat = value; }
        }

        private string c_zip;
        [DataMember]
        public string CZip
        {
            get { return c_zip; }
            set { this.c_zip = value; }
        }

        /// <summary>
        /// The carrier group is smaller than the B and C groups: it has a name and one phone, but
        /// no company, contacts, email, fax or VAT.
        /// </summary>
        private string carrier_address;
        [DataMember]
        public string CarrierAddress
        {
            get { return carrier_address; }
            set { this.carrier_address = value; }
        }

        private string carrier_city;
        [DataMember]
        public string CarrierCity
        {
            get { return carrier_city; }
            set { this.carrier_city = value; }
        }

        private string carrier_country;
        [DataMember]
        public string CarrierCountry
        {
            get { return carrier_country; }
            set { this.carrier_country = value; }
        }

        private string carrier_country_code;
        [DataMember]
        public string CarrierCountryCode
        {
            get { return carrier_country_code; }
            set { this.carrier_country_code = value; }
        }

        /// <summary>
        /// CarrierID and CarrierName are stored separately; setting CarrierID does not look up or
        /// change CarrierName or the carrier address.
        /// </summary>
        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string carrier_name;
        [DataMember]
        public string CarrierName
        {
            get { return carrier_name; }
            set { this.carrier_name = value; }
        }

        private string carrier_phone;
        [DataMember]
        public string CarrierPhone
        {
            get { return carrier_phone; }
            set { this.carrier_phone = value; }
        }

        private string carrier_prov;
        [DataMember]
        public string CarrierProv
        {
            get { return carrier_prov; }
            set { this.carrier_prov = value; }
        }

        private string carrier_zip;
        [DataMember]
        public string CarrierZip
        {
            get { return carrier_zip; }
            set { this.carrier_zip = value; }
        }

        /// <summary>
        /// ConsigneeID, like BillToID, is not linked to the C fields it sits beside, so each has to
        /// be set on its own.
        /// </summary>
        private string consignee_id;
        [DataMember]
        public string ConsigneeID
        {
            get { return consignee_id; }
            set { this.consignee_id = value; }
        }

        /// <summary>
        /// ContainerQty is a decimal, so fractional counts are accepted. ContainerType is free
        /// text, and nothing checks that it fits the quantity.
        /// </summary>
        private decimal container_qty;
        [DataMember]
        public decimal ContainerQty
        {
            get { return container_qty; }
            set { this.container_qty = value; }
        }

        private string container_type;
        [DataMember]
        public string ContainerType
        {
            get { return container_type; }
            set { this.container_type = value; }
        }

        /// <summary>
        /// CountryDestination and CountryOfOrigin are plain strings, separate from the country and
        /// country-code fields of the address groups.
        /// </summary>
        private string country_destination;
        [DataMember]
        public string CountryDestination
        {
            get { return country_destination; }
            set { this.country_destination = value; }
        }

        private string country_of_origin;
        [DataMember]
        public string CountryOfOrigin
        {
            get { return country_of_origin; }
            set { this.country_of_origin = value; }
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
        /// DeliveryDate, DeliveryDate2 and RequestedDeliveryDate are three independent dates.
        /// Nothing here orders them or copies one into another, so a delivery date earlier than the
        /// requested one is stored as given.
        /// </summary>
        private DateTime delivery_date;
        [DataMember]
        public DateTime DeliveryDate
        {
            get { return delivery_date; }
            set { this.delivery_date = value; }
        }

        private DateTime delivery_date2;
        [DataMember]
        public DateTime DeliveryDate2
        {
            get { return delivery_date2; }
            set { this.delivery_date2 = value; }
        }

        private string delivery_place;
        [DataMember]
        public string DeliveryPlace
        {
            get { return delivery_place; }
            set { this.delivery_place = value; }
        }

        /// <summary>
        /// DepartureDate is not compared with ActualShipDate or with the delivery dates.
        /// </summary>
        private DateTime departure_date;
        [DataMember]
        public DateTime DepartureDate
        {
            get { return departure_date; }
            set { this.departure_date = value; }
        }

        private string discharge_place;
        [DataMember]
        public string DischargePlace
        {
            get { return discharge_place; }
            set { this.discharge_place = value; }
        }

        /// <summary>
        /// Door, DriverName, TrailerNumber and TrailerOwner are free text with no lookup behind
        /// them in this class.
        /// </summary>
        private string door;
        [DataMember]
        public string Door
        {
            get { return door; }
            set { this.door = value; }
        }

        private string driver_name;
        [DataMember]
        public string DriverName
        {
            get { return driver_name; }
            set { this.driver_name = value; }
        }

        /// <summary>
        /// ExternOrderID is held apart from OrderID and from the ExternOrderID that each line
        /// carries, and nothing copies the header value down to the lines.
        /// </summary>
        private string extern_order_id;
        [DataMember]
        public string ExternOrderID
        {
            get { return extern_order_id; }
            set { this.extern_order_id = value; }
        }

        private string external_load_id;
        [DataMember]
        public string ExternalLoadID
        {
            get { return external_load_id; }
            set { this.external_load_id = value; }
        }

        /// <summary>
        /// IncoTerms and PaymentTerm are free strings, and no list of allowed values is applied
        /// here.
        /// </summary>
        private string inco_terms;
        [DataMember]
        public string IncoTerms
        {
            get { return inco_terms; }
            set { this.inco_terms = value; }
        }

        /// <summary>
        /// IsActive is a string rather than a bool, so any text or null is accepted and read back
        /// unchanged.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// LoadID and ExternalLoadID are independent strings; setting one leaves the other as it
        /// was.
        /// </summary>
        private string load_id;
        [DataMember]
        public string LoadID
        {
            get { return load_id; }
            set { this.load_id = value; }
        }

        /// <summary>
        /// The header OpenQty is not summed from the lines. With two lines whose OpenQty is 3 and
        /// 5, this property still reads whatever was last assigned, which is 0 on a new object,
        /// rather than 8.
        /// </summary>
        private decimal open_qty;
        [DataMember]
        public decimal OpenQty
        {
            get { return open_qty; }
            set { this.open_qty = value; }
        }

        private DateTime order_date;
        [DataMember]
        public DateTime OrderDate
        {
            get { return order_date; }
            set { this.order_date = value; }
        }

        /// <summary>
        /// OrderID on the header is not pushed into the OrderID of the lines, so the two can differ
        /// unless the code that fills them keeps them equal.
        /// </summary>
        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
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

        /// <summary>
        /// Priority is text, so sorting by it compares characters, and "10" sorts before "9".
        /// </summary>
        private string priority;
        [DataMember]
        public string Priority
        {
            get { return priority; }
            set { this.priority = value; }
        }

        private string pro_number;
        [DataMember]
        public string ProNumber
        {
            get { return pro_number; }
            set { this.pro_number = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// Remark and Remark2 are separate free-text fields, and neither is copied into the lines'
        /// own Remark.
        /// </summary>
        private string remark2;
        [DataMember]
        public string Remark2
        {
            get { return remark2; }
            set { this.remark2 = value; }
        }

        private DateTime requested_delivery_date;
        [DataMember]
        public DateTime RequestedDeliveryDate
        {
            get { return requested_delivery_date; }
            set { this.requested_delivery_date = value; }
        }

        /// <summary>
        /// Route, Stop and Stage are plain strings, with no ordering or lookup applied here.
        /// </summary>
        private string route;
        [DataMember]
        public string Route
        {
            get { return route; }
            set { this.route = value; }
        }

        /// <summary>
        /// Nothing initializes this field, so it is null on a new instance, and calling Add on
        /// SalesOrderDetailInfos before assigning a list throws NullReferenceException. The getter
        /// returns the stored list itself, so any change a caller makes to that list changes this
        /// order's lines.
        /// </summary>
        private List<SalesOrderDetailInfo> sales_order_detail_infos;
        [DataMember]
        public List<SalesOrderDetailInfo> SalesOrderDetailInfos
        {
            get { return sales_order_detail_infos; }
            set { this.sales_order_detail_infos = value; }
        }

        private string stage;
        [DataMember]
        public string Stage
        {
            get { return stage; }
            set { this.stage = value; }
        }

        /// <summary>
        /// Status and Type are strings, and no set of allowed values is enforced here.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string stop;
        [DataMember]
        public string Stop
        {
            get { return stop; }
            set { this.stop = value; }
        }

        /// <summary>
        /// SubmittedBy and SubmittedDate are set independently, so a name can be present while the
        /// date still reads DateTime.MinValue.
        /// </summary>
        private string submitted_by;
        [DataMember]
        public string SubmittedBy
        {
            get { return submitted_by; }
            set { this.submitted_by = value; }
        }

        private DateTime submitted_date;
        [DataMember]
        public DateTime SubmittedDate
        {
            get { return submitted_date; }
            set { this.submitted_date = value; }
        }

        private string trailer_number;
        [DataMember]
        public string TrailerNumber
        {
            get { return trailer_number; }
            set { this.trailer_number = value; }
        }

        private string trailer_owner;
        [DataMember]
        public string TrailerOwner
        {
            get { return trailer_owner; }
            set { this.trailer_owner = value; }
        }

        /// <summary>
        /// TransportationMode and TransportationService are separate strings and are not checked
        /// against CarrierID.
        /// </summary>
        private string transportation_mode;
        [DataMember]
        public string TransportationMode
        {
            get { return transportation_mode; }
            set { this.transportation_mode = value; }
        }

        private string transportation_service;
        [DataMember]
        public string TransportationService
        {
            get { return transportation_service; }
            set { this.transportation_service = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Udf1 to Udf10 are free strings. DataContractSerializer writes members that have no Order
        /// in name order, so Udf10 is written between Udf1 and Udf2, matching the source order
        /// here. The header values are not copied into the lines' own Udf fields.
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
        /// UpdatedBy and UpdatedDate are not set automatically when another property changes; the
        /// caller writes them.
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
        /// WhID on the header is independent of the WhID that each line carries.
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
