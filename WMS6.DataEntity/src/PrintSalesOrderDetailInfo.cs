/*
 * Holds one sales-order line for printing as a WCF data contract: item identifiers, two
 * descriptions, unit of measure, quantity, unit and extended price, remark and pack. Each
 * [DataMember] property only reads and writes its own private field, with no checks or
 * conversions. An instance is created either empty and filled property by property, or through the
 * full constructor. A list of these lines hangs off PrintSalesOrderInfo.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class PrintSalesOrderDetailInfo
    {
        private string _skuID;
        private string _altSkuID;
        private string _skuDescr;
        private string _skuDescr2;
        private string _uomID;
        private string _uomDescr;
        /// <summary>
        /// Decimal fields start at 0, so an object made with the empty constructor reports zero
        /// quantity and prices until they are set.
        /// </summary>
        private Decimal _orderQty;
        private Decimal _unitPrice;
        private Decimal _extendedPrice;
        private string _remark;
        private string _packID;

        [DataMember]
        public string SkuID { get { return _skuID; } set { _skuID = value; } }

        [DataMember]
        public string AltSkuID { get { return _altSkuID; } set { _altSkuID = value; } }

        [DataMember]
        public string SkuDescr { get { return _skuDescr; } set { _skuDescr = value; } }

        [DataMember]
        public string SkuDescr2 { get { return _skuDescr2; } set { _skuDescr2 = value; } }

        [DataMember]
        public string UomID { get { return _uomID; } set { _uomID = value; } }

        [DataMember]
        public string UomDescr { get { return _uomDescr; } set { _uomDescr = value; } }

        [DataMember]
        public Decimal OrderQty { get { return _orderQty; } set { _orderQty = value; } }

        [DataMember]
        public Decimal UnitPrice { get { return _unitPrice; } set { _unitPrice = value; } }

        /// <summary>
        /// ExtendedPrice is stored as given: nothing here computes it from OrderQty and UnitPrice.
        /// For example, OrderQty 3 with UnitPrice 2.50 does not yield 7.50 unless the caller passes
        /// 7.50.
        /// </summary>
        [DataMember]
        public Decimal ExtendedPrice { get { return _extendedPrice; } set { _extendedPrice = value; } }

        [DataMember]
        public string Remark { get { return _remark; } set { _remark = value; } }

        [DataMember]
        public string PackID { get { return _packID; } set { _packID = value; } }
        public PrintSalesOrderDetailInfo()
        { }

        /// <summary>
        /// Parameters map one-to-one onto the properties in declaration order. Several adjacent
        /// arguments share the type string, so swapping two of them still compiles and puts the
        /// wrong value in a field.
        /// </summary>
        public PrintSalesOrderDetailInfo(string skuID, string altSkuID, string skuDescr, string skuDescr2, string uomID,
            string uomDescr, Decimal orderQty, Decimal unitPrice, Decimal extendedPrice, string remark, string packID)
        {
            this.SkuID = skuID;
            this.AltSkuID = altSkuID;
            this.SkuDescr = skuDescr;
            this.SkuDescr2 = skuDescr2;
            this.UomID = uomID;
            this.UomDescr = uomDescr;
            this.OrderQty = orderQty;
            this.UnitPrice = unitPrice;
            this.ExtendedPrice = extendedPrice;
            this.Remark = remark;
            this.PackID = packID;
        }
    }//End Class PrintSalesOrderDetailInfo
}//End namespace WMS6.DataEntity
