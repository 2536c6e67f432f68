/*
 * Carries one sales order's header for printing, as a WCF data contract: order and external IDs,
 * three dates, owner, consignee and remark, plus a list of PrintSalesOrderDetailInfo lines. Each
 * [DataMember] property is a plain accessor over a private field. The parameterized constructor
 * sets the ten header values through the setters but leaves the line list null. A caller must
 * assign a list before it adds lines or iterates them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class PrintSalesOrderInfo
    {
        private string _orderID;
        private string _externOrderID;
        /// <summary>
        /// DateTime fields hold DateTime.MinValue when never set, and that value is serialized as a
        /// real date, not as a missing one.
        /// </summary>
        private DateTime _orderDate;
        private DateTime _requestedDeliveryDate;
        private string _ownerID;
        private string _ownerName;
        private string _consigneeID;
        /// <summary>
        /// String and string are the same type; the capital spelling here and in the constructor
        /// makes no difference.
        /// </summary>
        private String _cCompany;
        private DateTime _createDate;
        private string _remark;
        private List<PrintSalesOrderDetailInfo> _printSalesOrderDetailInfo;

        [DataMember]
        public string OrderID { get { return _orderID; } set { _orderID = value; } }

        [DataMember]
        public string ExternOrderID { get { return _externOrderID; } set { _externOrderID = value; } }

        [DataMember]
        public DateTime OrderDate { get { return _orderDate; } set { _orderDate = value; } }

        [DataMember]
        public DateTime RequestedDeliveryDate { get { return _requestedDeliveryDate; } set { _requestedDeliveryDate = value; } }

        [DataMember]
        public string OwnerID { get { return _ownerID; } set { _ownerID = value; } }

        [DataMember]
        public string OwnerName { get { return _ownerName; } set { _ownerName = value; } }

        [DataMember]
        public string ConsigneeID { get { return _consigneeID; } set { _consigneeID = value; } }

        [DataMember]
        public String CCompany { get { return _cCompany; } set { _cCompany = value; } }

        [DataMember]
        public DateTime CreateDate { get { return _createDate; } set { _createDate = value; } }

        [DataMember]
        public string Remark { get { return _remark; } set { _remark = value; } }

        /// <summary>
        /// The list is held by reference, so a change made through the getter's result also changes
        /// this order's lines. The serialized member takes the plural property name, not the
        /// singular field name.
        /// </summary>
        [DataMember]
        public List<PrintSalesOrderDetailInfo> PrintSalesOrderDetailInfos { get { return _printSalesOrderDetailInfo; } set { _printSalesOrderDetailInfo = value; } }
        public PrintSalesOrderInfo()
        { }

        /// <summary>
        /// Line items are not a parameter, so after this constructor PrintSalesOrderDetailInfos is
        /// still null.
        /// </summary>
        public PrintSalesOrderInfo(string orderID, string externOrderID, DateTime orderDate, DateTime requestedDeliveryDate,
            string ownerID, string ownerName, string consigneeID, string cCompany, DateTime createDate, String remark)
        {
            this.OrderID = orderID;
            this.ExternOrderID = externOrderID;
            this.OrderDate = orderDate;
            this.RequestedDeliveryDate = requestedDeliveryDate;
            this.OwnerID = ownerID;
            this.OwnerName = ownerName;
            this.ConsigneeID = consigneeID;
            this.CCompany = cCompany;
            this.CreateDate = createDate;
            this.Remark = remark;
        }
    }//End Class PrintSalesOrderInfo
}//End namespace WMS6.DataEntity
