/*
 * Holds one line of a printed commodity sign-off document as a plain data-contract entity. Each
 * value sits in a private field behind a public property marked [DataMember], so
 * DataContractSerializer reads and writes it through that property; with no Order given, members
 * are emitted in alphabetical order. An instance is filled either by the parameterless constructor
 * plus setters, or all at once by the long constructor, which routes every argument through the
 * matching property setter. No member computes or checks anything, so quantities, weights and
 * dates are stored exactly as supplied.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 打印商品签收单明细实体类
    /// </summary>
    [DataContract]
    public class PrintCommoditySignoffDetailInfo
    {
        /// <summary>
        /// Backing fields start at their type defaults: null for strings, 0 for decimal and float,
        /// and DateTime.MinValue for the production date. An entity built by the parameterless
        /// constructor carries these values until they are set. DataContractSerializer also creates
        /// the object without running either constructor, so members missing from a payload keep
        /// the same defaults.
        /// </summary>
        private string skuID;

        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string SkuID
        {
            get { return skuID; }
            set { skuID = value; }
        }
        private string altSkuID;

        /// <summary>
        /// 商品条码
        /// </summary>
        [DataMember]
        public string AltSkuID
        {
            get { return altSkuID; }
            set { altSkuID = value; }
        }
        private string skuDescr;

        /// <summary>
        /// 商品描述
        /// </summary>
        [DataMember]
        public string SkuDescr
        {
            get { return skuDescr; }
            set { skuDescr = value; }
        }
        private string skuDescr2;

        /// <summary>
        /// 商品描述2
        /// </summary>
        [DataMember]
        public string SkuDescr2
        {
            get { return skuDescr2; }
            set { skuDescr2 = value; }
        }
        private string uomID;

        /// <summary>
        /// 包装单位编码
        /// </summary>
        [DataMember]
        public string UomID
        {
            get { return uomID; }
            set { uomID = value; }
        }
        private string uomDescr;

        /// <summary>
        /// 包装单位描述
        /// </summary>
        [DataMember]
        public string UomDescr
        {
            get { return uomDescr; }
            set { uomDescr = value; }
        }
        private string packID;

        /// <summary>
        /// 包装方式
        /// </summary>
        [DataMember]
        public string PackID
        {
            get { return packID; }
            set { packID = value; }
        }
        /// <summary>
        /// The ordered quantity per unit and per case are independent values. For example, with
        /// CaseCnt 12 and OriginalQty 24, CaseOriginalQty stays 0 unless a caller sets it to 2,
        /// because no code here divides by CaseCnt.
        /// </summary>
        private decimal originalQty;

        /// <summary>
        /// 应发数量(每件)
        /// </summary>
        [DataMember]
        public decimal OriginalQty
        {
            get { return originalQty; }
            set { originalQty = value; }
        }
        private decimal caseOriginalQty;

        /// <summary>
        /// 应发数量(件)
        /// </summary>
        [DataMember]
        public decimal CaseOriginalQty
        {
            get { return caseOriginalQty; }
            set { caseOriginalQty = value; }
        }
        private decimal shippedQty;

        /// <summary>
        /// 实发数量(每件)
        /// </summary>
        [DataMember]
        public decimal ShippedQty
        {
            get { return shippedQty; }
            set { shippedQty = value; }
        }
        /// <summary>
        /// Weight and volume use float, unlike the decimal quantities, so a value such as 0.1 is
        /// held only approximately and can show rounding digits when formatted at full precision.
        /// </summary>
        private float grossWgt;

        /// <summary>
        /// 毛重
        /// </summary>
        [DataMember]
        public float GrossWgt
        {
            get { return grossWgt; }
            set { grossWgt = value; }
        }
        private float cube;

        /// <summary>
        /// 体积
        /// </summary>
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { cube = value; }
        }
        /// <summary>
        /// The shipped case quantity is stored separately from ShippedQty and CaseOriginalQty.
        /// Nothing keeps it equal to ShippedQty divided by CaseCnt or below the ordered case
        /// quantity.
        /// </summary>
        private decimal caseShippedQty;

        /// <summary>
        /// 实发数量(件)
        /// </summary>
        [DataMember]
        public decimal CaseShippedQty
        {
            get { return caseShippedQty; }
            set { caseShippedQty = value; }
        }
        private string caseUomID;

        /// <summary>
        /// 箱单位编码
        /// </summary>
        [DataMember]
        public string CaseUomID
        {
            get { return caseUomID; }
            set { caseUomID = value; }
        }
        private string caseUomDescr;

        /// <summary>
        /// 箱单位描述
        /// </summary>
        [DataMember]
        public string CaseUomDescr
        {
            get { return caseUomDescr; }
            set { caseUomDescr = value; }
        }
        /// <summary>
        /// A CaseCnt of 0 is stored as is. Any caller that derives case quantities from it has to
        /// handle the zero itself.
        /// </summary>
        private decimal caseCnt;

        /// <summary>
        /// 每箱商品数量
        /// </summary>
        [DataMember]
        public decimal CaseCnt
        {
            get { return caseCnt; }
            set { caseCnt = value; }
        }
        private string externalLot;

        /// <summary>
        /// ExternalLot is serialized like the other members and filled by the full constructor
        /// right after caseCnt.
        /// </summary>
        [DataMember]
        public string ExternalLot
        {
            get { return externalLot; }
            set { externalLot = value; }
        }
        private string remark;

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }
        private string vendorID;

        /// <summary>
        /// VendorID and VendorName are passed to the full constructor between remark and
        /// produceDate, in that order.
        /// </summary>
        [DataMember]
        public string VendorID
        {
            get { return vendorID; }
            set { vendorID = value; }
        }
        private string vendorName;

        [DataMember]
        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }
        /// <summary>
        /// DateTime is a value type, so a missing production date cannot be null. An unset value
        /// reads back as DateTime.MinValue and is serialized as that date.
        /// </summary>
        private DateTime produceDate;

        /// <summary>
        /// 生产日期
        /// </summary>
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produceDate; }
            set { produceDate = value; }
        }
        private string lotAttr09;

        /// <summary>
        /// 条形码
        /// </summary>
        [DataMember]
        public string LotAttr09
        {
            get { return lotAttr09; }
            set { lotAttr09 = value; }
        }
        /// <summary>
        /// SkuProperty is the last positional argument of the full constructor, so adding a member
        /// after it changes every caller's argument list.
        /// </summary>
        private string skuProperty;

        /// <summary>
        /// 商品属性
        /// </summary>
        [DataMember]
        public string SkuProperty
        {
            get { return skuProperty; }
            set { skuProperty = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public PrintCommoditySignoffDetailInfo()
        {

        }

        /// <summary>
        /// 有参构造函数
        /// </summary>
        /// <param name="skuID">商品编码</param>
        /// <param name="altSkuID">商品条码</param>
        /// <param name="skuDescr">商品描述</param>
        /// <param name="skuDescr2">商品描述2</param>
        /// <param name="uomID">包装单位编码</param>
        /// <param name="uomDescr">包装单位描述</param>
        /// <param name="packID">包装方式</param>
        /// <param name="originalQty">应发数量(每件)</param>
        /// <param name="caseOriginalQty">应发数量(件)</param>
        /// <param name="shippedQty">实发数量(每件)</param>
        /// <param name="grossWgt">毛重</param>
        /// <param name="cube">体积</param>
        /// <param name="caseShippedQty">实发数量(件)</param>
        /// <param name="caseUomID">箱单位编码</param>
        /// <param name="caseUomDescr">箱单位描述</param>
        /// <param name="caseCnt">每箱商品数量</param>
        /// <param name="remark">备注</param>
        /// <param name="produceDate">生产日期</param>
        /// <param name="lotAttr09">条形码</param>
        /// <param name="skuProperty">商品属性</param>
        public PrintCommoditySignoffDetailInfo(string skuID, string altSkuID, string skuDescr, string skuDescr2, string uomID, string uomDescr, string packID, decimal originalQty, decimal caseOriginalQty, decimal shippedQty, float grossWgt, float cube, decimal caseShippedQty, string caseUomID, string caseUomDescr, decimal caseCnt, string externalLot, string remark, string vendorID, string vendorName, DateTime produceDate, string lotAttr09, string skuProperty)
        {
            // Arguments are assigned through the properties rather than straight to the fields, so
            // each setter runs during construction, in declaration order. Many neighbouring
            // arguments share a type, such as uomID and uomDescr or originalQty and
            // caseOriginalQty, and swapping them compiles without error. Callers must therefore
            // pass them in exactly this order.
            this.SkuID = skuID;
            this.AltSkuID = altSkuID;
            this.SkuDescr = skuDescr;
            this.SkuDescr2 = skuDescr2;
            this.UomID = uomID;
            this.UomDescr = uomDescr;
            this.PackID = packID;
            this.OriginalQty = originalQty;
            this.CaseOriginalQty = caseOriginalQty;
            // ShippedQty comes before grossWgt and cube in the argument list, while CaseShippedQty
            // follows them. Keep that in mind when matching positional arguments.
            this.ShippedQty = shippedQty;
            this.GrossWgt = grossWgt;
            this.Cube = cube;
            this.CaseShippedQty = caseShippedQty;
            this.CaseUomID = caseUomID;
            this.CaseUomDescr = caseUomDescr;
            this.CaseCnt = caseCnt;
            this.ExternalLot = externalLot;
            this.Remark = remark;
            this.VendorID = vendorID;
            this.VendorName = vendorName;
            // ProduceDate is taken as a plain DateTime argument, so a caller without a date has to
            // pass some value, and passing default stores DateTime.MinValue.
            this.ProduceDate = produceDate;
            this.LotAttr09 = lotAttr09;
            this.SkuProperty = skuProperty;
        }
    }
}
