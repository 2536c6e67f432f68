/*
 * Carries one receipt and the data attached to it as a serializable data contract: header fields
 * for dates, carrier, vendor, transport, totals and ten user-defined strings, plus child data as
 * typed lists (details, LPN details, history, putaway details, receiving weights), with details,
 * history and putaway also available as DataSets. There are no methods; every property is a
 * get/set over its own private field, so nothing is validated, computed or synchronized and
 * members can be set in any order. Totals, flags and child collections are independent of each
 * other, and whoever builds the object must keep them consistent before DataContractSerializer
 * writes it out by property name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the RECEIPT table with its lines, history and putaway lines.
    /// </summary>
    [DataContract]
    public class ReceiptInfo
    {
        /// <summary>
        /// DateTime is a value type, so an unassigned date here reads as DateTime.MinValue rather
        /// than null. The same holds for every DateTime member of this class, and code that needs
        /// to know whether a date was set has to compare against MinValue.
        /// </summary>
        private DateTime advice_date;
        [DataMember]
        public DateTime AdviceDate
        {
            get { return advice_date; }
            set { this.advice_date = value; }
        }

        private string advice_number;
        [DataMember]
        public string AdviceNumber
        {
            get { return advice_number; }
            set { this.advice_number = value; }
        }

        /// <summary>
        /// Flag kept as a string; the class does not interpret its value, so the meaning of each
        /// string is decided by the code that reads it.
        /// </summary>
        private string allow_auto_receipt;
        [DataMember]
        public string AllowAutoReceipt
        {
            get { return allow_auto_receipt; }
            set { this.allow_auto_receipt = value; }
        }

        private DateTime arrival_date;
        [DataMember]
        public DateTime ArrivalDate
        {
            get { return arrival_date; }
            set { this.arrival_date = value; }
        }

        /// <summary>
        /// The Carrier* members are independent strings; nothing here looks up or fills
        /// CarrierName, CarrierAddress or the other carrier details from CarrierID, so each must be
        /// assigned separately.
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

        private string carrier_contact;
        [DataMember]
        public string CarrierContact
        {
            get { return carrier_contact; }
            set { this.carrier_contact = value; }
        }

        private string carrier_country;
        [DataMember]
        public string CarrierCountry
        {
            get { return carrier_country; }
            set { this.carrier_country = value; }
        }

        private string carrier_email;
        [DataMember]
        public string CarrierEmail
        {
            get { return carrier_email; }
            set { this.carrier_email = value; }
        }

        private string carrier_fax;
        [DataMember]
        public string CarrierFax
        {
            get { return carrier_fax; }
            set { this.carrier_fax = value; }
        }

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

        private string carrier_ref;
        [DataMember]
        public string CarrierRef
        {
            get { return carrier_ref; }
            set { this.carrier_ref = value; }
        }

        private string carrier_zip;
        [DataMember]
        public string CarrierZip
        {
            get { return carrier_zip; }
            set { this.carrier_zip = value; }
        }

        /// <summary>
        /// An unset ClosedDate reads as DateTime.MinValue, not null, so a test for "not closed"
        /// must compare with MinValue.
        /// </summary>
        private DateTime closed_date;
        [DataMember]
        public DateTime ClosedDate
        {
            get { return closed_date; }
            set { this.closed_date = value; }
        }

        /// <summary>
        /// Decimal, defaulting to 0; it is not derived from ContainerRef or any child list.
        /// </summary>
        private decimal container_qty;
        [DataMember]
        public decimal ContainerQty
        {
            get { return container_qty; }
            set { this.container_qty = value; }
        }

        private string container_ref;
        [DataMember]
        public string ContainerRef
        {
            get { return container_ref; }
            set { this.container_ref = value; }
        }

        private string container_type;
        [DataMember]
        public string ContainerType
        {
            get { return container_type; }
            set { this.container_type = value; }
        }

        private string core_release_id;
        [DataMember]
        public string CoreReleaseID
        {
            get { return core_release_id; }
            set { this.core_release_id = value; }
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
        /// DataSet implements IXmlSerializable, so DataContractSerializer writes its schema along
        /// with its rows, which enlarges the payload. This DataSet and the PutawayDetailInfos list
        /// are separate members; changing one does not update the other, and either may be null
        /// while the other is filled.
        /// </summary>
        private DataSet data_set_putaway_details;
        [DataMember]
        public DataSet DataSetPutawayDetails
        {
            get { return data_set_putaway_details; }
            set { this.data_set_putaway_details = value; }
        }

        /// <summary>
        /// Parallel to ReceiptDetailInfos; the two are not kept in step, so a caller reading one
        /// cannot assume the other holds the same rows.
        /// </summary>
        private DataSet data_set_receipt_details;
        [DataMember]
        public DataSet DataSetReceiptDetails
        {
            get { return data_set_receipt_details; }
            set { this.data_set_receipt_details = value; }
        }

        /// <summary>
        /// Parallel to the ReceiptHistoryInfos list and, like it, null until assigned; neither is
        /// built from the other here.
        /// </summary>
        private DataSet data_set_receipt_historys;
        [DataMember]
        public DataSet DataSetReceiptHistorys
        {
            get { return data_set_receipt_historys; }
            set { this.data_set_receipt_historys = value; }
        }

        private string declarations_type;
        [DataMember]
        public string DeclarationsType
        {
            get { return declarations_type; }
            set { this.declarations_type = value; }
        }

        private string departure_port;
        [DataMember]
        public string DeparturePort
        {
            get { return departure_port; }
            set { this.departure_port = value; }
        }

        private string dest_country;
        [DataMember]
        public string DestCountry
        {
            get { return dest_country; }
            set { this.dest_country = value; }
        }

        private string destination_port;
        [DataMember]
        public string DestinationPort
        {
            get { return destination_port; }
            set { this.destination_port = value; }
        }

        private string driver_name;
        [DataMember]
        public string DriverName
        {
            get { return driver_name; }
            set { this.driver_name = value; }
        }

        private DateTime expected_receipt_date;
        [DataMember]
        public DateTime ExpectedReceiptDate
        {
            get { return expected_receipt_date; }
            set { this.expected_receipt_date = value; }
        }

        private string external_receipt_id;
        [DataMember]
        public string ExternalReceiptID
        {
            get { return external_receipt_id; }
            set { this.external_receipt_id = value; }
        }

        /// <summary>
        /// The serialized member name is the property name exactly, so this one goes out as
        /// "ExternalReceiptId2" while its neighbour uses "ID"; data contract names are
        /// case-sensitive and both spellings must be matched as they stand.
        /// </summary>
        private string external_receipt_id2;
        [DataMember]
        public string ExternalReceiptId2
        {
            get { return external_receipt_id2; }
            set { this.external_receipt_id2 = value; }
        }

        private string inco_terms;
        [DataMember]
        public string IncoTerms
        {
            get { return inco_terms; }
            set { this.inco_terms = value; }
        }

        /// <summary>
        /// IsActive, IsCopy, IsDeclartion, IsPalletized, IsTransfer and IsWeight are all strings,
        /// not bools; none is checked here, so null, empty and any other text are accepted and
        /// round-trip unchanged.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string is_copy;
        [DataMember]
        public string IsCopy
        {
            get { return is_copy; }
            set { this.is_copy = value; }
        }

        private string is_declartion;
        [DataMember]
        public string IsDeclartion
        {
            get { return is_declartion; }
            set { this.is_declartion = value; }
        }

        private string is_palletized;
        [DataMember]
        public string IsPalletized
        {
            get { return is_palletized; }
            set { this.is_palletized = value; }
        }

        private string is_transfer;
        [DataMember]
        public string IsTransfer
        {
            get { return is_transfer; }
            set { this.is_transfer = value; }
        }

        private string is_weight;
        [DataMember]
        public string IsWeight
        {
            get { return is_weight; }
            set { this.is_weight = value; }
        }

        private string lottable_match_required;
        [DataMember]
        public string LottableMatchRequired
        {
            get { return lottable_match_required; }
            set { this.lottable_match_required = value; }
        }

        /// <summary>
        /// The property has the same name as its type; inside this class the bare name resolves to
        /// the property. It is a nested data contract that stays null unless assigned, and a null
        /// value is serialized as nil.
        /// </summary>
        private ManPowerResourceInfo man_power_resource_info;
        [DataMember]
        public ManPowerResourceInfo ManPowerResourceInfo
        {
            get { return man_power_resource_info; }
            set { this.man_power_resource_info = value; }
        }

        private string old_receipt_id;
        [DataMember]
        public string OldReceiptID
        {
            get { return old_receipt_id; }
            set { this.old_receipt_id = value; }
        }

        /// <summary>
        /// Stored independently: OpenQty is not computed from TotalExpectedQty minus
        /// TotalReceivedQty or from any line, so setting the totals leaves it unchanged.
        /// </summary>
        private decimal open_qty;
        [DataMember]
        public decimal OpenQty
        {
            get { return open_qty; }
            set { this.open_qty = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string packing_slip_number;
        [DataMember]
        public string PackingSlipNumber
        {
            get { return packing_slip_number; }
            set { this.packing_slip_number = value; }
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

        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        /// <summary>
        /// Every List member of this class starts as null because no field is initialized, so a
        /// caller must assign a list before calling Add. DataContractSerializer writes a null list
        /// as nil and an empty one as an empty element, so receivers can tell the two apart.
        /// </summary>
        private List<PutawayDetailInfo> putaway_detail_infos;
        [DataMember]
        public List<PutawayDetailInfo> PutawayDetailInfos
        {
            get { return putaway_detail_infos; }
            set { this.putaway_detail_infos = value; }
        }

        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        /// <summary>
        /// Typed counterpart of DataSetReceiptDetails; the same lines may arrive in either form or
        /// in both, and this class does not reconcile them.
        /// </summary>
        private List<ReceiptDetailInfo> receipt_detail_infos;
        [DataMember]
        public List<ReceiptDetailInfo> ReceiptDetailInfos
        {
            get { return receipt_detail_infos; }
            set { this.receipt_detail_infos = value; }
        }

        /// <summary>
        /// Same element type as ReceiptDetailInfos but a separate list; no entry is shared, copied
        /// or linked between the two here.
        /// </summary>
        private List<ReceiptDetailInfo> receipt_detail_lpn_infos;
        [DataMember]
        public List<ReceiptDetailInfo> ReceiptDetailLpnInfos
        {
            get { return receipt_detail_lpn_infos; }
            set { this.receipt_detail_lpn_infos = value; }
        }

        /// <summary>
        /// Each ReceiptHistoryInfo has its own ReceiptID; nothing here copies this receipt's
        /// ReceiptID into the children, so the two may disagree unless the caller sets both.
        /// </summary>
        private List<ReceiptHistoryInfo> receipt_history_infos;
        [DataMember]
        public List<ReceiptHistoryInfo> ReceiptHistoryInfos
        {
            get { return receipt_history_infos; }
            set { this.receipt_history_infos = value; }
        }

        /// <summary>
        /// Plain string with no null or empty check; an object can be built and serialized with no
        /// ReceiptID at all.
        /// </summary>
        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        private string receipt_type;
        [DataMember]
        public string ReceiptType
        {
            get { return receipt_type; }
            set { this.receipt_type = value; }
        }

        /// <summary>
        /// Null until assigned, and, unlike details, history and putaway, it has no DataSet
        /// counterpart in this class.
        /// </summary>
        private List<ReceivingWeightInfo> receiving_weight_infos;
        [DataMember]
        public List<ReceivingWeightInfo> ReceivingWeightInfos
        {
            get { return receiving_weight_infos; }
            set { this.receiving_weight_infos = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private string rma;
        [DataMember]
        public string Rma
        {
            get { return rma; }
            set { this.rma = value; }
        }

        private string sap_authentication;
        [DataMember]
        public string SAPAuthentication
        {
            get { return sap_authentication; }
            set { this.sap_authentication = value; }
        }

        private string ship_name;
        [DataMember]
        public string ShipName
        {
            get { return ship_name; }
            set { this.ship_name = value; }
        }

        private string src_country;
        [DataMember]
        public string SrcCountry
        {
            get { return src_country; }
            set { this.src_country = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        /// <summary>
        /// TotalCube and TotalGrossWgt are float while the quantities are decimal. Assigning a
        /// decimal needs an explicit cast that keeps only about seven significant digits:
        /// (float)12.3456789m becomes roughly 12.34568f, and values such as 0.1 are not stored
        /// exactly.
        /// </summary>
        private float total_cube;
        [DataMember]
        public float TotalCube
        {
            get { return total_cube; }
            set { this.total_cube = value; }
        }

        /// <summary>
        /// TotalExpectedQty and TotalReceivedQty are stored values, not sums over
        /// ReceiptDetailInfos; adding or removing a line does not change them, so they must be
        /// recalculated by whoever edits the lines.
        /// </summary>
        private decimal total_expected_qty;
        [DataMember]
        public decimal TotalExpectedQty
        {
            get { return total_expected_qty; }
            set { this.total_expected_qty = value; }
        }

        /// <summary>
        /// Float like TotalCube; comparing it for equality with a value computed in decimal can
        /// fail after conversion, even when the two look equal when printed.
        /// </summary>
        private float total_gross_wgt;
        [DataMember]
        public float TotalGrossWgt
        {
            get { return total_gross_wgt; }
            set { this.total_gross_wgt = value; }
        }

        private decimal total_received_qty;
        [DataMember]
        public decimal TotalReceivedQty
        {
            get { return total_received_qty; }
            set { this.total_received_qty = value; }
        }

        private string track_inventory_by;
        [DataMember]
        public string TrackInventoryBy
        {
            get { return track_inventory_by; }
            set { this.track_inventory_by = value; }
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

        private string transportation_mode;
        [DataMember]
        public string TransportationMode
        {
            get { return transportation_mode; }
            set { this.transportation_mode = value; }
        }

        /// <summary>
        /// With no Order set on DataMember, DataContractSerializer writes members in ordinal
        /// alphabetical order of their names, so Udf10 comes right after Udf1 and before Udf2,
        /// matching the order the fields are declared in here. Renaming any UDF property changes
        /// both its element name and its position in the output.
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

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// Like CreatedDate, UpdatedDate is not stamped automatically; it holds whatever was last
        /// assigned, or DateTime.MinValue if nothing was.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// Another non-nullable DateTime; unset reads as DateTime.MinValue.
        /// </summary>
        private DateTime vehicle_date;
        [DataMember]
        public DateTime VehicleDate
        {
            get { return vehicle_date; }
            set { this.vehicle_date = value; }
        }

        private string vehicle_number;
        [DataMember]
        public string VehicleNumber
        {
            get { return vehicle_number; }
            set { this.vehicle_number = value; }
        }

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

        private string voyage;
        [DataMember]
        public string Voyage
        {
            get { return voyage; }
            set { this.voyage = value; }
        }

        private string warehouse_ref;
        [DataMember]
        public string WarehouseRef
        {
            get { return warehouse_ref; }
            set { this.warehouse_ref = value; }
        }

        /// <summary>
        /// Plain string with no check; together with ReceiptID it is passed along as given,
        /// including null.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        /// <summary>
        /// Last member in the serializer's alphabetical order; any new property is placed in the
        /// output by its name, not by where it is declared.
        /// </summary>
        private string work_order;
        [DataMember]
        public string WorkOrder
        {
            get { return work_order; }
            set { this.work_order = value; }
        }
    }
}
