/*
 * Holds one pick detail record as a serializable data contract. Each private field is exposed
 * through a plain get/set property marked [DataMember], so serialization goes through the
 * properties, and nothing is computed, validated or kept in sync between members. An instance is
 * filled in one of two ways: field by field through the setters after the parameterless
 * constructor, or in one call through the positional constructor. The positional constructor fills
 * the order, SKU, lot and quantity data but leaves other members at their defaults. No member
 * depends on another, so the order of assignment never matters.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class RFPickDetailInfo
    {
        /// <summary>
        /// Backing fields have no initializers. Any string not assigned stays null, the numeric
        /// fields start at zero and the date fields at DateTime.MinValue, so readers of a partly
        /// filled instance must expect those values.
        /// </summary>
        private String pickdetailid;
        private String caseid;
        private String orderid;
        private String externorderid;
        private String custid;
        private String ccompany;

        /// <summary>
        /// The order line is an Int32 while the other identifiers are strings. An unset line
        /// therefore reads as 0 rather than null and cannot be told apart from a line that really
        /// carries 0.
        /// </summary>
        private Int32 orderlineid;
        private String preallocatepickdetailid;
        private String lpnid;
        private String loc;
        private String toloc;
        private String status;
        private String lot;
        private String ownerid;
        private String skuid;
        private String skudescr;
        private String barcode;
        private String uomid;
        private String packid;
        /// <summary>
        /// The four quantities are Decimal and independent: no setter derives or checks one from
        /// another, so callers keep any relation between Qty, UomQty, MovedQty and LoadQty
        /// themselves.
        /// </summary>
        private Decimal qty;
        private Decimal uomqty;
        private Decimal movedqty;
        private Decimal loadqty;

        /// <summary>
        /// The ten lot attributes are free strings with no format applied here; only the positional
        /// constructor fills all of them at once, in order 01 to 10.
        /// </summary>
        private String lotattr01;
        private String lotattr02;
        private String lotattr03;
        private String lotattr04;
        private String lotattr05;
        private String lotattr06;
        private String lotattr07;
        private String lotattr08;
        private String lotattr09;
        private String lotattr10;

        /// <summary>
        /// DateTime is a value type, so these dates can never be null; an unset date reads as
        /// DateTime.MinValue, and callers test for that rather than for null. The positional
        /// constructor never sets LotReceiptDate.
        /// </summary>
        private DateTime lotproducedate;
        private DateTime lotexpirydate;
        private DateTime lotreceiptdate;
        private String lotexternallot;
        private String lotvendorid;
        private String pickmethod;

        /// <summary>
        /// Every public property is a [DataMember] pass-through to its field, so the serialized
        /// member names are the property names, not the lowercase field names.
        /// </summary>
        [DataMember]
        public String PickDetailID
        {
            get { return pickdetailid; }
            set { pickdetailid = value; }
        }
        [DataMember]
        public String CaseID
        {
            get { return caseid; }
            set { caseid = value; }
        }
        [DataMember]
        public String OrderID
        {
            get { return orderid; }
            set { orderid = value; }
        }
        [DataMember]
        public String ExternOrderID
        {
            get { return externorderid; }
            set { externorderid = value; }
        }
        [DataMember]
        public String CustID
        {
            get { return custid; }
            set { custid = value; }
        }
        [DataMember]
        public String CCompany
        {
            get { return ccompany; }
            set { ccompany = value; }
        }
        [DataMember]
        public Int32 OrderLineID
        {
            get { return orderlineid; }
            set { orderlineid = value; }
        }
        [DataMember]
        public String PreallocatePickDetailID
        {
            get { return preallocatepickdetailid; }
            set { preallocatepickdetailid = value; }
        }
        [DataMember]
        public String LpnID
        {
            get { return lpnid; }
            set { lpnid = value; }
        }
        [DataMember]
        public String Loc
        {
            get { return loc; }
            set { loc = value; }
        }
        [DataMember]
        public String ToLoc
        {
            get { return toloc; }
            set { toloc = value; }
        }
        [DataMember]
        public String Status
        {
            // Status is a free string; no allowed values or transitions are checked here.
            get { return status; }
            set { status = value; }
        }
        [DataMember]
        public String Lot
        {
            get { return lot; }
            set { lot = value; }
        }
        [DataMember]
        public String OwnerID
        {
            get { return ownerid; }
            set { ownerid = value; }
        }
        [DataMember]
        public String SkuID
        {
            get { return skuid; }
            set { skuid = value; }
        }
        [DataMember]
        public String SkuDescr
        {
            get { return skudescr; }
            set { skudescr = value; }
        }
        [DataMember]
        public String Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }
        [DataMember]
        public String UomID
        {
            get { return uomid; }
            set { uomid = value; }
        }
        [DataMember]
        public String PackID
        {
            get { return packid; }
            set { packid = value; }
        }
        [DataMember]
        public Decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
        [DataMember]
        public Decimal UomQty
        {
            get { return uomqty; }
            set { uomqty = value; }
        }
        [DataMember]
        public Decimal MovedQty
        {
            get { return movedqty; }
            set { movedqty = value; }
        }
        [DataMember]
        public Decimal LoadQty
        {
            get { return loadqty; }
            set { loadqty = value; }
        }
        [DataMember]
        public String LotAttr01
        {
            get { return lotattr01; }
            set { lotattr01 = value; }
        }
        [DataMember]
        public String LotAttr02
        {
            get { return lotattr02; }
            set { lotattr02 = value; }
        }
        [DataMember]
        public String LotAttr03
        {
            get { return lotattr03; }
            set { lotattr03 = value; }
        }
        [DataMember]
        public String LotAttr04
        {
            get { return lotattr04; }
            set { lotattr04 = value; }
        }
        [DataMember]
        public String LotAttr05
        {
            get { return lotattr05; }
            set { lotattr05 = value; }
        }
        [DataMember]
        public String LotAttr06
        {
            get { return lotattr06; }
            set { lotattr06 = value; }
        }
        [DataMember]
        public String LotAttr07
        {
            get { return lotattr07; }
            set { lotattr07 = value; }
        }
        [DataMember]
        public String LotAttr08
        {
            get { return lotattr08; }
            set { lotattr08 = value; }
        }
        [DataMember]
        public String LotAttr09
        {
            get { return lotattr09; }
            set { lotattr09 = value; }
        }
        [DataMember]
        public String LotAttr10
        {
            get { return lotattr10; }
            set { lotattr10 = value; }
        }
        [DataMember]
        public DateTime LotProduceDate
        {
            get { return lotproducedate; }
            set { lotproducedate = value; }
        }
        [DataMember]
        public DateTime LotExpiryDate
        {
            get { return lotexpirydate; }
            set { lotexpirydate = value; }
        }
        [DataMember]
        public DateTime LotReceiptDate
        {
            get { return lotreceiptdate; }
            set { lotreceiptdate = value; }
        }

        [DataMember]
        public String LotExternalLot
        {
            get { return lotexternallot; }
            set { lotexternallot = value; }
        }

        [DataMember]
        public String LotVendorID
        {
            get { return lotvendorid; }
            set { lotvendorid = value; }
        }
        [DataMember]
        public String PickMethod
        {
            get { return pickmethod; }
            set { pickmethod = value; }
        }

        /// <summary>
        /// Leaves every field at its default; callers then set values one by one through the
        /// properties.
        /// </summary>
        public RFPickDetailInfo() { }

        /// <summary>
        /// Fills the record from positional arguments, writing through the property setters, which
        /// only store into the fields. The two DateTime parameters sit side by side, so passing
        /// expierdate before producedate still compiles, and callers must keep them in order.
        /// CaseID, ExternOrderID, CustID, CCompany, PreallocatePickDetailID, Loc, ToLoc, Barcode,
        /// UomQty, MovedQty, LotReceiptDate, LotVendorID and PickMethod are not parameters and keep
        /// their defaults.
        /// </summary>
        public RFPickDetailInfo(String pickdetailid, String orderid, Int32 orderlineid, String lot, String ownerid, String skuid, String skudescr, String status, Decimal qty
                                 , String lpnid, String uomid, String packid, String lotattr01, String lotattr02, String lotattr03, String lotattr04, String lotattr05, String lotattr06, String lotattr07, String lotattr08, String lotattr09, String lotattr10
                                 , DateTime producedate, DateTime expierdate, String externallot, Decimal loadqty)
        {
            this.PickDetailID = pickdetailid;
            this.OrderID = orderid;
            this.OrderLineID = orderlineid;
            this.Lot = lot;
            this.OwnerID = ownerid;
            this.SkuID = skuid;
            this.SkuDescr = skudescr;
            this.Status = status;
            this.Qty = qty;
            this.LpnID = lpnid;
            this.UomID = uomid;
            this.PackID = packid;
            this.LotAttr01 = lotattr01;
            this.LotAttr02 = lotattr02;
            this.LotAttr03 = lotattr03;
            this.LotAttr04 = lotattr04;
            this.LotAttr05 = lotattr05;
            this.LotAttr06 = lotattr06;
            this.LotAttr07 = lotattr07;
            this.LotAttr08 = lotattr08;
            this.LotAttr09 = lotattr09;
            this.LotAttr10 = lotattr10;
            // LotExternalLot is assigned before the dates even though externallot comes after them
            // in the parameter list; since each setter only stores its value, this order has no
            // effect.
            this.LotExternalLot = externallot;
            this.LotProduceDate = producedate;
            this.LotExpiryDate = expierdate;
            this.LoadQty = loadqty;
        }
    }
}
