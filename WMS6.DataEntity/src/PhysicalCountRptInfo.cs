/*
 * Carries one row of a physical count report: a location and SKU with its description and two
 * style values, and the system quantity beside the counted quantity. It also holds lot and
 * external lot, production, expiry and receipt dates, vendor, ten lot attributes, unit of measure
 * and LPN. Three string properties for current page, total pages and total records let the same
 * row carry paging information for a result set. Every value is a private field behind a property
 * marked [DataMember], so the class crosses a WCF boundary as a flat data contract with no logic
 * of its own.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 盘点报告实体
    /// </summary>
    [DataContract]
    public class PhysicalCountRptInfo
    {
        /// <summary>
        /// Leaves strings null, both quantities at 0 and all three dates at DateTime.MinValue.
        /// </summary>
        public PhysicalCountRptInfo() { }

        /// <summary>
        /// Sets the 25 report columns in one positional call. The paging properties are not
        /// parameters and stay null until set separately. Parameter order differs from field order,
        /// with uom_id and lpn_id near the end here, so callers must follow this signature rather
        /// than the field list.
        /// </summary>
        public PhysicalCountRptInfo(
            string location, string sku_iD, string sku_descr, string sku_style,
            decimal inv_qty, decimal pc_qty, string lot, string external_lot,
            DateTime produce_date, DateTime expiry_date, string vendor_id, DateTime receipt_date,
            string lot_arrt01, string lot_arrt02, string lot_arrt03, string lot_arrt04, string lot_arrt05,
            string lot_arrt06, string lot_arrt07, string lot_arrt08, string lot_arrt09, string lot_arrt10,
            string uom_id, string lpn_id, string sku_style2)
        {

            // Assigns through the properties, so any setter logic also runs for constructor-built
            // rows.
            this.Location = location; this.SkuID = sku_iD; this.SkuDescr = sku_descr; this.SkuStyle = sku_style;
            this.InvQty = inv_qty; this.PcQty = pc_qty; this.Lot = lot; this.ExternalLot = external_lot;
            this.ProduceDate = produce_date; this.ExpiryDate = expiry_date; this.VendorID = vendor_id; this.ReceiptDate = receipt_date;
            this.LotArrt01 = lot_arrt01; this.LotArrt02 = lot_arrt02; this.LotArrt03 = lot_arrt03;
            this.LotArrt04 = lot_arrt04; this.LotArrt05 = lot_arrt05; this.LotArrt06 = lot_arrt06;
            this.LotArrt07 = lot_arrt07; this.LotArrt08 = lot_arrt08; this.LotArrt09 = lot_arrt09; this.LotArrt10 = lot_arrt10;
            this.UomID = uom_id; this.LpnID = lpn_id; this.SkuStyle2 = sku_style2;
        }

        #region 字段声明
        private string location;
        private string sku_iD;
        private string sku_descr;
        private string sku_style;
        /// <summary>
        /// Both quantities start at zero, and no variance is stored. A consumer comparing them
        /// computes PcQty - InvQty itself; for example, a system quantity of 10 and a count of 8
        /// gives -2.
        /// </summary>
        private decimal inv_qty = decimal.Zero;
        private decimal pc_qty = decimal.Zero;
        private string uom_id;
        private string lpn_id;
        private string lot;
        private string external_lot;
        /// <summary>
        /// A date has no null, so an unassigned production, expiry or receipt date reads as
        /// DateTime.MinValue. Comparing against that value is the only way to tell it from a real
        /// date.
        /// </summary>
        private DateTime produce_date = DateTime.MinValue;
        private DateTime expiry_date = DateTime.MinValue;
        private string vendor_id;
        private DateTime receipt_date = DateTime.MinValue;
        private string lot_arrt01;
        private string lot_arrt02;
        private string lot_arrt03;
        private string lot_arrt04;
        private string lot_arrt05;
        private string lot_arrt06;
        private string lot_arrt07;
        private string lot_arrt08;
        private string lot_arrt09;
        private string lot_arrt10;
        private string sku_style2;
        /// <summary>
        /// Paging values are held as strings, not integers, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        private string current_page;
        private string total_page_count;
        private string total_record_count;
        #endregion

        #region 属性声明
        /// <summary>
        /// 库位
        /// </summary>
        [DataMember]
        public string Location { get { return location; } set { this.location = value; } }
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember]
        public string SkuID { get { return sku_iD; } set { this.sku_iD = value; } }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string SkuDescr { get { return sku_descr; } set { this.sku_descr = value; } }
        /// <summary>
        /// 商品规格
        /// </summary>
        [DataMember]
        public string SkuStyle { get { return sku_style; } set { this.sku_style = value; } }
        /// <summary>
        /// 系统库存
        /// </summary>
        [DataMember]
        public decimal InvQty { get { return inv_qty; } set { this.inv_qty = value; } }
        /// <summary>
        /// 实际库存
        /// </summary>
        [DataMember]
        public decimal PcQty { get { return pc_qty; } set { this.pc_qty = value; } }
        /// <summary>
        /// 包装单位ID
        /// </summary>
        [DataMember]
        public string UomID { get { return uom_id; } set { this.uom_id = value; } }
        /// <summary>
        /// 箱号
        /// </summary>
        [DataMember]
        public string LpnID { get { return lpn_id; } set { this.lpn_id = value; } }
        /// <summary>
        /// 批次
        /// </summary>
        [DataMember]
        public string Lot { get { return lot; } set { this.lot = value; } }
        /// <summary>
        /// 外部批次
        /// </summary>
        [DataMember]
        public string ExternalLot { get { return external_lot; } set { this.external_lot = value; } }
        /// <summary>
        /// 生产日期
        /// </summary>
        [DataMember]
        public DateTime ProduceDate { get { return produce_date; } set { this.produce_date = value; } }
        /// <summary>
        /// 保质期
        /// </summary>
        [DataMember]
        public DateTime ExpiryDate { get { return expiry_date; } set { this.expiry_date = value; } }
        /// <summary>
        /// 供商
        /// </summary>
        [DataMember]
        public string VendorID { get { return vendor_id; } set { this.vendor_id = value; } }
        /// <summary>
        /// 入库日期
        /// </summary>
        [DataMember]
        public DateTime ReceiptDate { get { return receipt_date; } set { this.receipt_date = value; } }
        /// <summary>
        /// The ten lot attribute properties have no summary and no rules. Each is a free string
        /// passed through unchanged.
        /// </summary>
        [DataMember]
        public string LotArrt01 { get { return lot_arrt01; } set { this.lot_arrt01 = value; } }
        [DataMember]
        public string LotArrt02 { get { return lot_arrt02; } set { this.lot_arrt02 = value; } }
        [DataMember]
        public string LotArrt03 { get { return lot_arrt03; } set { this.lot_arrt03 = value; } }
        [DataMember]
        public string LotArrt04 { get { return lot_arrt04; } set { this.lot_arrt04 = value; } }
        [DataMember]
        public string LotArrt05 { get { return lot_arrt05; } set { this.lot_arrt05 = value; } }
        [DataMember]
        public string LotArrt06 { get { return lot_arrt06; } set { this.lot_arrt06 = value; } }
        [DataMember]
        public string LotArrt07 { get { return lot_arrt07; } set { this.lot_arrt07 = value; } }
        [DataMember]
        public string LotArrt08 { get { return lot_arrt08; } set { this.lot_arrt08 = value; } }
        [DataMember]
        public string LotArrt09 { get { return lot_arrt09; } set { this.lot_arrt09 = value; } }
        [DataMember]
        public string LotArrt10 { get { return lot_arrt10; } set { this.lot_arrt10 = value; } }
        /// <summary>
        /// 商品规格2
        /// </summary>
        [DataMember]
        public string SkuStyle2 { get { return sku_style2; } set { this.sku_style2 = value; } }
        /// <summary>
        /// [DataMember] has no Name here, so the serialized names are the property names
        /// themselves. Renaming CURRENTPAGE, TOTALPAGESCOUNT or TOTALRECORDSCOUNT breaks clients
        /// that expect these exact upper-case names, including the PAGES spelling that differs from
        /// the backing field.
        /// </summary>
        [DataMember]
        public string CURRENTPAGE { get { return current_page; } set { this.current_page = value; } }
        [DataMember]
        public string TOTALPAGESCOUNT { get { return total_page_count; } set { this.total_page_count = value; } }
        [DataMember]
        public string TOTALRECORDSCOUNT { get { return total_record_count; } set { this.total_record_count = value; } }
        #endregion
    }
}
