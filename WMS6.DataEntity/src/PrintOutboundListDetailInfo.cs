/*
 * Holds one detail row of item, unit, pack, quantity, weight, volume, lot and vendor values as a
 * plain data-contract object with no logic of its own. Each value sits in a private field behind a
 * property that only reads and writes it. The attributes on those properties decide what is
 * exchanged when the object is serialized. Callers fill it either through the property setters
 * after the parameterless constructor or all at once through the positional constructor.
 */
using System;
using System.Runtime.Serialization;


namespace WMS6.DataEntity
{
    /// <summary>
    /// DataContract is opt-in: only members marked DataMember are serialized. With no Name given,
    /// each one goes under its property name, so renaming a property changes the serialized
    /// contract that other parties read.
    /// </summary>
    [DataContract]
    public class PrintOutboundListDetailInfo
    {
        #region Fields and field-property definition

        string _SkuID;
        [DataMember]
        public string SkuID { get { return _SkuID; } set { _SkuID = value; } }
        string _AltSkuID;
        [DataMember]
        public string AltSkuID { get { return _AltSkuID; } set { _AltSkuID = value; } }
        string _SkuDescr;
        [DataMember]
        public string SkuDescr { get { return _SkuDescr; } set { _SkuDescr = value; } }
        string _SkuDescr2;
        [DataMember]
        public string SkuDescr2 { get { return _SkuDescr2; } set { _SkuDescr2 = value; } }
        string _UomID;
        [DataMember]
        public string UomID { get { return _UomID; } set { _UomID = value; } }
        string _UomDescr;
        [DataMember]
        public string UomDescr { get { return _UomDescr; } set { _UomDescr = value; } }
        string _PackID;
        [DataMember]
        public string PackID { get { return _PackID; } set { _PackID = value; } }
        /// <summary>
        /// Quantities use decimal while the weight and volume below use float, so mixing them in
        /// one expression needs an explicit cast.
        /// </summary>
        decimal _ShippedQty;
        [DataMember]
        public decimal ShippedQty { get { return _ShippedQty; } set { _ShippedQty = value; } }
        float _GrossWgt;
        [DataMember]
        public float GrossWgt { get { return _GrossWgt; } set { _GrossWgt = value; } }
        float _Cube;
        [DataMember]
        public float Cube { get { return _Cube; } set { _Cube = value; } }
        decimal _CaseQty;
        [DataMember]
        public decimal CaseQty { get { return _CaseQty; } set { _CaseQty = value; } }
        string _CaseUomID;
        [DataMember]
        public string CaseUomID { get { return _CaseUomID; } set { _CaseUomID = value; } }
        string _CaseUomDescr;
        [DataMember]
        public string CaseUomDescr { get { return _CaseUomDescr; } set { _CaseUomDescr = value; } }
        decimal _CaseCnt;
        [DataMember]
        public decimal CaseCnt { get { return _CaseCnt; } set { _CaseCnt = value; } }
        string _ExternalLot;
        [DataMember]
        public string ExternalLot { get { return _ExternalLot; } set { _ExternalLot = value; } }
        string _Remark;
        [DataMember]
        public string Remark { get { return _Remark; } set { _Remark = value; } }
        string _VendorID;
        [DataMember]
        public string VendorID { get { return _VendorID; } set { _VendorID = value; } }
        string _VendorName;
        [DataMember]
        public string VendorName { get { return _VendorName; } set { _VendorName = value; } }
        /// <summary>
        /// DateTime is a value type, so an unset ProduceDate is DateTime.MinValue rather than null,
        /// and readers cannot tell a missing date apart from that value.
        /// </summary>
        DateTime _ProduceDate;
        [DataMember]
        public DateTime ProduceDate { get { return _ProduceDate; } set { _ProduceDate = value; } }
        string _LotAttr09;
        [DataMember]
        public string LotAttr09 { get { return _LotAttr09; } set { _LotAttr09 = value; } }
        string _SkuProperty;
        [DataMember]
        public string SkuProperty { get { return _SkuProperty; } set { _SkuProperty = value; } }

        #endregion

        #region ======Constructors======
        /// <summary>
        /// Leaves every string null, every number zero and ProduceDate at DateTime.MinValue until
        /// the setters are used.
        /// </summary>
        public PrintOutboundListDetailInfo()
        {
        }
        /// <summary>
        /// Arguments are bound by position, and many neighbours share a type, for example skuDescr
        /// and skuDescr2, or the decimal quantities. Swapping two of them still compiles and
        /// silently stores the values in the wrong properties.
        /// </summary>
        public PrintOutboundListDetailInfo(string skuID, string altSkuID, string skuDescr, string skuDescr2,
                                           string uomID, string uomDescr, string packID, decimal shippedQty,
                                           float grossWgt, float cube, decimal caseQty, string caseUomID,
                                           string caseUomDescr, decimal caseCnt, string externalLot, string remark,
                                           string vendorID, string vendorName, DateTime produceDate, string lotAttr09,string skuProperty)
        {
            this.SkuID = skuID;
            this.AltSkuID = altSkuID;
            this.SkuDescr = skuDescr;
            this.SkuDescr2 = skuDescr2;
            this.UomID = uomID;
            this.UomDescr = uomDescr;
            this.PackID = packID;
            this.ShippedQty = shippedQty;
            this.GrossWgt = grossWgt;
            this.Cube = cube;
            this.CaseQty = caseQty;
            this.CaseUomID = caseUomID;
            this.CaseUomDescr = caseUomDescr;
            this.CaseCnt = caseCnt;
            this.ExternalLot = externalLot;
            this.Remark = remark;
            this.VendorID = vendorID;
            this.VendorName = vendorName;
            this.ProduceDate = produceDate;
            this.LotAttr09 = lotAttr09;
            this.SkuProperty= skuProperty;
        }
        #endregion
    }
}
