/*
 * Carries purchase order data for printing as two data contracts: a header with order, owner and
 * vendor details, and line items that the header holds in a list. Instances are filled either
 * through the positional constructors or through the property setters, and the serializer uses
 * those setters when reading. Neither header constructor creates the line list, so callers attach
 * it through PrintPurchaseOrderDetailInfos. No member computes or checks a value; every property
 * stores and returns exactly what it is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    //打印使用
    [DataContract]
    public class PrintPurchaseOrderInfo
    {
        /// <summary>
        /// Backing fields carry no DataMember attribute, so the serializer reads and writes them
        /// only through the properties below.
        /// </summary>
        private string poID;
        private string externalPoID;
        private DateTime poDate;
        private DateTime requestDeliveryDate;
        private string ownerID;
        private string ownerName;
        private string vendorID;
        private string vendorName;
        private DateTime createDate;
        private string remark;
        private string vendorcontact;
        private string vendorphone;
        private string vendorfax;
        private string vendoraddress;
        private string otherref;
        /// <summary>
        /// Stays null after either constructor; code that enumerates it must handle null until a
        /// list is assigned.
        /// </summary>
        private List<PrintPurchaseOrderDetailInfo> printpurchaseorderdetailinfos;


        /// <summary>
        /// With no Name set on DataMember, the property name becomes the serialized element name,
        /// so renaming a property changes the wire format that the other side expects.
        /// </summary>
        [DataMember]
        public string PoID
        {
            get { return poID; }
            set { poID = value; }
        }
        [DataMember]
        public string ExternalPoID
        {
            get { return externalPoID; }
            set { externalPoID = value; }
        }

        /// <summary>
        /// A DateTime is a value type, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        [DataMember]
        public DateTime PoDate
        {
            get { return poDate; }
            set { poDate = value; }
        }

        [DataMember]
        public DateTime RequestDeliveryDate
        {
            get { return requestDeliveryDate; }
            set { requestDeliveryDate = value; }
        }

        [DataMember]
        public string OwnerID
        {
            get { return ownerID; }
            set { ownerID = value; }
        }

        [DataMember]
        public string OwnerName
        {
            get { return ownerName; }
            set { ownerName = value; }
        }

        [DataMember]
        public string VendorID
        {
            get { return vendorID; }
            set { vendorID = value; }
        }

        [DataMember]
        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }

        [DataMember]
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        [DataMember]
        public string VendorContact
        {
            get { return vendorcontact; }
            set { vendorcontact = value; }
        }
        [DataMember]
        public string VendorPhone
        {
            get { return vendorphone; }
            set { vendorphone = value; }
        }
        [DataMember]
        public string VendorFax
        {
            get { return vendorfax; }
            set { vendorfax = value; }
        }
        [DataMember]
        public string VendorAddress
        {
            get { return vendoraddress; }
            set { vendoraddress = value; }
        }

        [DataMember]
        public string OtherRef
        {
            get { return otherref; }
            set { otherref = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference, so later changes to that list are visible
        /// through this header.
        /// </summary>
        [DataMember]
        public List<PrintPurchaseOrderDetailInfo> PrintPurchaseOrderDetailInfos
        {
            get { return printpurchaseorderdetailinfos; }
            set { printpurchaseorderdetailinfos = value; }
        }
        /// <summary>
        /// DataContractSerializer does not run constructors when deserializing, so any setup added
        /// here would not apply to deserialized instances.
        /// </summary>
        public  PrintPurchaseOrderInfo()
        {
        }

        /// <summary>
        /// Arguments are positional and many are adjacent strings, so callers must keep the vendor
        /// contact, phone, fax and address order exactly as declared; the details list is not among
        /// the parameters.
        /// </summary>
        public PrintPurchaseOrderInfo(string poID,string externalPoID,DateTime poDate,DateTime requestDeliveryDate,string ownerID,string ownerName,string vendorID
                                     ,string vendorName,DateTime createDate,string remark, string vendorcontact, string vendorphone, string vendorfax, string vendoraddress, string otherref
            )
        {
            this.poID = poID;
            this.externalPoID = externalPoID;
            this.poDate = poDate;
            this.requestDeliveryDate = requestDeliveryDate;
            this.ownerID = ownerID;
            this.ownerName = ownerName;
            this.vendorID = vendorID;
            this.vendorName = vendorName;
            this.createDate = createDate;
            this.remark = remark;
            this.vendorcontact = vendorcontact;
            this.vendorphone = vendorphone;
            this.vendorfax = vendorfax;
            this.vendoraddress = vendoraddress;
            this.otherref = otherref;
        }

    }

    /// <summary>
    /// One printed line of a purchase order, holding item identity, unit of measure, quantity,
    /// weight, volume and pricing.
    /// </summary>
    [DataContract]
    public class PrintPurchaseOrderDetailInfo
    {
        private string skuID;
        private string altSkuID;
        private string skuDescr;
        private string skuDescr2;
        private string uomID;
        private string uomDescr;
        /// <summary>
        /// Quantity is decimal, so fractional amounts such as 2.5 are kept exactly.
        /// </summary>
        private decimal orderQty;
        /// <summary>
        /// Weight and cube are float, unlike the decimal quantity and prices, so they can pick up
        /// binary rounding, for example 0.1 may be stored as 0.100000001.
        /// </summary>
        private float grossWgt;
        private float cube;
        private string remark;
        private string packID;
        private decimal unitPrice;
        private decimal totalPrice;
        private string skuudf2;


        [DataMember]
        public string SkuID
        {
            get { return skuID; }
            set { skuID = value; }
        }
        [DataMember]
        public string AltSkuID
        {
            get { return altSkuID; }
            set { altSkuID = value; }
        }
        [DataMember]
        public string SkuDescr
        {
            get { return skuDescr; }
            set { skuDescr = value; }
        }
        [DataMember]
        public string SkuDescr2
        {
            get { return skuDescr2; }
            set { skuDescr2 = value; }
        }
        [DataMember]
        public string UomID
        {
            get { return uomID; }
            set { uomID = value; }
        }
        [DataMember]
        public string UomDescr
        {
            get { return uomDescr; }
            set { uomDescr = value; }
        }
        [DataMember]
        public decimal OrderQty
        {
            get { return orderQty; }
            set { orderQty = value; }
        }
        [DataMember]
        public float GrossWgt
        {
            get { return grossWgt; }
            set { grossWgt = value; }
        }
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { cube = value; }
        }
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        [DataMember]
        public string PackID
        {
            get { return packID; }
            set { packID = value; }
        }

        [DataMember]
        public decimal UnitPrice
        {
            get { return unitPrice; }
            set { unitPrice = value; }
        }

        /// <summary>
        /// Stored independently of UnitPrice and OrderQty; nothing here recomputes it, so with a
        /// unit price of 3 and a quantity of 4 it still holds whatever was passed rather than 12.
        /// </summary>
        [DataMember]
        public decimal TotalPrice
        {
            get { return totalPrice; }
            set { totalPrice = value; }
        }

        [DataMember]
        public string SkuUdf2
        {
            get { return skuudf2; }
            set { skuudf2 = value; }
        }
        /// <summary>
        /// Needed alongside the full constructor so callers can create an empty line and set its
        /// properties one by one.
        /// </summary>
        public PrintPurchaseOrderDetailInfo()
        { }

        /// <summary>
        /// Copies each argument into its field unchanged; the last argument fills SkuUdf2, and no
        /// argument is validated or derived from another.
        /// </summary>
        public PrintPurchaseOrderDetailInfo(string skuID, string altSkuID, string skuDescr, string skuDescr2, string uomID, string uomDescr, decimal orderQty, float grossWgt
                                          , float cube, string remark, string packID, decimal unitPrice, decimal totalPrice, string skuudf2)
        {
            this.skuID = skuID;
            this.altSkuID = altSkuID;
            this.skuDescr = skuDescr;
            this.skuDescr2 = skuDescr2;
            this.uomID = uomID;
            this.uomDescr = uomDescr;
            this.orderQty = orderQty;
            this.grossWgt = grossWgt;
            this.cube = cube;
            this.remark = remark;
            this.packID = packID;
            this.unitPrice = unitPrice;
            this.totalPrice = totalPrice;
            this.skuudf2 = skuudf2;
        }
    }

}
