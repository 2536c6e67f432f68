/*
 * Carries one report row as a data contract. The row holds location, owner and item description
 * fields, two decimal quantities with a unit, an LpnID value, and optional lot and receipt
 * details. A short constructor fills the first ten values and a long one adds the lot fields,
 * while the three paging values are set only through their properties. Every public property is a
 * DataMember, so all of them are serialized, including ones that neither constructor sets.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// The class stores no computed value. With InvQty 10 and PcQty 8, the difference of 2 is not
    /// held anywhere here; only the two inputs are kept.
    /// </summary>
    [DataContract]
    public class DiffCountRptInfo
    {
        private string location;

        [DataMember]
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        private string ownerID;

        [DataMember]
        public string OwnerID
        {
            get { return ownerID; }
            set { ownerID = value; }
        }
        private string sku_iD;

        [DataMember]
        public string SkuID
        {
            get { return sku_iD; }
            set { sku_iD = value; }
        }
        private string sku_descr;

        [DataMember]
        public string SkuDescr
        {
            get { return sku_descr; }
            set { sku_descr = value; }
        }

        private string sku_descr2;

        [DataMember]
        public string SkuDescr2
        {
            get { return sku_descr2; }
            set { sku_descr2 = value; }
        }
        private string sku_style;

        [DataMember]
        public string SkuStyle
        {
            get { return sku_style; }
            set { sku_style = value; }
        }

        /// <summary>
        /// InvQty and PcQty are decimal, so a fractional quantity such as 2.5 keeps its exact value
        /// and nothing rounds it on assignment.
        /// </summary>
        private decimal inv_qty;

        [DataMember]
        public decimal InvQty
        {
            get { return inv_qty; }
            set { inv_qty = value; }
        }
        private decimal pc_qty;

        [DataMember]
        public decimal PcQty
        {
            get { return pc_qty; }
            set { pc_qty = value; }
        }
        private string uom_id;

        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { uom_id = value; }
        }

        private string lpn_id;

        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { lpn_id = value; }
        }
        private string lot;

        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { lot = value; }
        }
        private string external_lot;

        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { external_lot = value; }
        }
        /// <summary>
        /// ProduceDate, ExpiryDate and ReceiptDate are non-nullable DateTime values. A row built
        /// with the short constructor reports them as DateTime.MinValue rather than null, so a
        /// reader cannot tell an empty date from that value.
        /// </summary>
        private DateTime produce_date;

        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { produce_date = value; }
        }
        private DateTime expiry_date;

        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { expiry_date = value; }
        }
        private string vendor_id;

        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { vendor_id = value; }
        }
        private DateTime receipt_date;

        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { receipt_date = value; }
        }
        /// <summary>
        /// The ten LotArrt values are free strings with no checks. The short constructor leaves all
        /// of them null.
        /// </summary>
        private string lot_arrt01;

        [DataMember]
        public string LotArrt01
        {
            get { return lot_arrt01; }
            set { lot_arrt01 = value; }
        }
        private string lot_arrt02;

        [DataMember]
        public string LotArrt02
        {
            get { return lot_arrt02; }
            set { lot_arrt02 = value; }
        }
        private string lot_arrt03;

        [DataMember]
        public string LotArrt03
        {
            get { return lot_arrt03; }
            set { lot_arrt03 = value; }
        }
        private string lot_arrt04;

        [DataMember]
        public string LotArrt04
        {
            get { return lot_arrt04; }
            set { lot_arrt04 = value; }
        }
        private string lot_arrt05;

        [DataMember]
        public string LotArrt05
        {
            get { return lot_arrt05; }
            set { lot_arrt05 = value; }
        }
        private string lot_arrt06;

        [DataMember]
        public string LotArrt06
        {
            get { return lot_arrt06; }
            set { lot_arrt06 = value; }
        }
        private string lot_arrt07;

        [DataMember]
        public string LotArrt07
        {
            get { return lot_arrt07; }
            set { lot_arrt07 = value; }
        }
        private string lot_arrt08;

        [DataMember]
        public string LotArrt08
        {
            get { return lot_arrt08; }
            set { lot_arrt08 = value; }
        }
        private string lot_arrt09;

        [DataMember]
        public string LotArrt09
        {
            get { return lot_arrt09; }
            set { lot_arrt09 = value; }
        }
        private string lot_arrt10;

        [DataMember]
        public string LotArrt10
        {
            get { return lot_arrt10; }
            set { lot_arrt10 = value; }
        }
        /// <summary>
        /// CURRENTPAGE, TOTALPAGESCOUNT and TOTALRECORDSCOUNT are strings rather than numbers, and
        /// no constructor sets them, so they stay null until a caller assigns them after
        /// construction. Nothing here checks that they parse or that the current page falls within
        /// the total.
        /// </summary>
        private string _currentpage;

        [DataMember]
        public string CURRENTPAGE
        {
            get { return _currentpage; }
            set { _currentpage = value; }
        }
        private string _totalpagescount;

        [DataMember]
        public string TOTALPAGESCOUNT
        {
            get { return _totalpagescount; }
            set { _totalpagescount = value; }
        }

        private string _totalrecordscount;

        [DataMember]
        public string TOTALRECORDSCOUNT
        {
            get { return _totalrecordscount; }
            set { _totalrecordscount = value; }
        }

        /// <summary>
        /// The parameterless constructor leaves strings null, both quantities zero and all dates at
        /// DateTime.MinValue. Deserialization does not call constructors, so these defaults also
        /// cover members missing from the incoming data.
        /// </summary>
        public DiffCountRptInfo() { }
        /// <summary>
        /// Sets only the location, owner, item, quantity, unit and LpnID values. Lot, ExternalLot,
        /// VendorID, the LotArrt values and the paging values stay null, and the three dates stay
        /// DateTime.MinValue.
        /// </summary>
        public DiffCountRptInfo(string location, string ownerID, string sku_iD, string sku_descr, string sku_descr2, string sku_style,
            decimal inv_qty, decimal pc_qty, string uom_id, string lpn_id)
        {
            this.Location = location;
            this.OwnerID = ownerID;
            this.SkuID = sku_iD;
            this.SkuDescr = sku_descr;
            this.SkuDescr2 = sku_descr2;
            this.SkuStyle = sku_style;
            this.InvQty = inv_qty;
            this.PcQty = pc_qty;
            this.UomID = uom_id;
            this.LpnID = lpn_id;
        }
        /// <summary>
        /// Sets the same ten values as the short constructor, plus the lot, external lot, vendor,
        /// the three dates and the ten LotArrt values, in parameter order. Both overloads open with
        /// the same ten parameters, so calls are told apart only by argument count, 10 against 26.
        /// </summary>
        public DiffCountRptInfo(string location, string ownerID, string sku_iD, string sku_descr, string sku_descr2, string sku_style,
            decimal inv_qty, decimal pc_qty, string uom_id, string lpn_id, string lot, string external_lot, DateTime produce_date, DateTime expiry_date,
            string vendor_id, DateTime receipt_date, string lot_arrt01, string lot_arrt02, string lot_arrt03, string lot_arrt04,
            string lot_arrt05, string lot_arrt06, string lot_arrt07, string lot_arrt08, string lot_arrt09, string lot_arrt10)
        {
            // Values go through the public setters unchanged, so null strings pass straight
            // through. The paging properties keep whatever they held before, which is null on a
            // new object.
            this.Location = location;
            this.OwnerID = ownerID;
            this.SkuID = sku_iD;
            this.SkuDescr = sku_descr;
            this.SkuDescr2 = sku_descr2;
            this.SkuStyle = sku_style;
            this.InvQty = inv_qty;
            this.PcQty = pc_qty;
            this.UomID = uom_id;
            this.LpnID = lpn_id;
            this.Lot = lot;
            this.ExternalLot = external_lot;
            this.ProduceDate = produce_date;
            this.ExpiryDate = expiry_date;
            this.VendorID = vendor_id;
            this.ReceiptDate = receipt_date;
            this.LotArrt01 = lot_arrt01;
            this.LotArrt02 = lot_arrt02;
            this.LotArrt03 = lot_arrt03;
            this.LotArrt04 = lot_arrt04;
            this.LotArrt05 = lot_arrt05;
            this.LotArrt06 = lot_arrt06;
            this.LotArrt07 = lot_arrt07;
            this.LotArrt08 = lot_arrt08;
            this.LotArrt09 = lot_arrt09;
            this.LotArrt10 = lot_arrt10;
        }
    }
}
