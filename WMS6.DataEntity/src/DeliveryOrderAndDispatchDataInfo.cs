/*
 * Carries one delivery order line together with its dispatch figures as a serializable record,
 * with no logic beyond storing values. Each public property reads and writes its own private
 * field, and only the members marked DataMember take part in data contract serialization.
 * Instances are filled either through the full constructor or through the empty one followed by
 * property setters.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Serialization is opt-in, and each member is written under its property name, so renaming a
    /// property changes the serialized contract. DataContractSerializer does not run constructors
    /// when it reads an object back.
    /// </summary>
    [DataContract]
    public class DeliveryOrderAndDispatchDataInfo
    {
        private string _deliveryOrderID;
        private string _lineID;
        private string _externOrderID;
        private string _ownerID;
        private string _customerID;
        /// <summary>
        /// A DateTime that is never assigned keeps DateTime.MinValue, so a caller cannot tell it
        /// apart from an explicit minimum date.
        /// </summary>
        private DateTime _expectArrivalDate;
        private string _transferType;
        private string _deliveryOrderType;
        /// <summary>
        /// The decimal fields default to 0 when they are not assigned.
        /// </summary>
        private decimal _qty;
        private decimal _weight;
        private decimal _cube;
        private string _skuID;
        private string _packID;
        private string _uomID;
        private decimal _loadingQty;
        private decimal _resQty;
        private string _pickLocAddrID;
        private decimal _originalQty;
        private DateTime _requestedShipDate;
        private string _actualEquipment;

        [DataMember]
        public string DELIVERY_ORDER_ID { get => _deliveryOrderID; set => _deliveryOrderID = value; }

        [DataMember]
        public string LINE_ID { get => _lineID; set => _lineID = value; }

        [DataMember]
        public string EXTERN_ORDER_ID { get => _externOrderID; set => _externOrderID = value; }

        [DataMember]
        public string OWNER_ID { get => _ownerID; set => _ownerID = value; }

        [DataMember]
        public string CUSTOMER_ID { get => _customerID; set => _customerID = value; }

        [DataMember]
        public DateTime EXPECT_ARRIVAL_DATE { get => _expectArrivalDate; set => _expectArrivalDate = value; }

        [DataMember]
        public string TRANSFER_TYPE { get => _transferType; set => _transferType = value; }

        [DataMember]
        public string DELIVERY_ORDER_TYPE { get => _deliveryOrderType; set => _deliveryOrderType = value; }

        /// <summary>
        /// TOTAL_QTY, TOTAL_WEIGHT and TOTAL_CUBE are backed by _qty, _weight and _cube.
        /// </summary>
        [DataMember]
        public decimal TOTAL_QTY { get => _qty; set => _qty = value; }

        [DataMember]
        public decimal TOTAL_WEIGHT { get => _weight; set => _weight = value; }

        [DataMember]
        public decimal TOTAL_CUBE { get => _cube; set => _cube = value; }

        [DataMember]
        public string SKU_ID { get => _skuID; set => _skuID = value; }

        [DataMember]
        public string PACK_ID { get => _packID; set => _packID = value; }

        [DataMember]
        public string UOM_ID { get => _uomID; set => _uomID = value; }

        [DataMember]
        public decimal LOADING_QTY { get => _loadingQty; set => _loadingQty = value; }

        /// <summary>
        /// The serialized member name is ResQty, in mixed case, unlike the upper-case names around
        /// it.
        /// </summary>
        [DataMember]
        public decimal ResQty { get => _resQty; set => _resQty = value; }

        /// <summary>
        /// The START_LOC_ADDR value is stored in _pickLocAddrID and is supplied through the
        /// pickLocAddrID constructor argument.
        /// </summary>
        [DataMember]
        public string START_LOC_ADDR { get => _pickLocAddrID; set => _pickLocAddrID = value; }

        [DataMember]
        public decimal ORIGINAL_QTY { get => _originalQty; set => _originalQty = value; }

        [DataMember]
        public DateTime REQUESTED_SHIP_DATE { get => _requestedShipDate; set => _requestedShipDate = value; }

        [DataMember]
        public string ACTUAL_EQUIPMENT { get => _actualEquipment; set => _actualEquipment = value; }

        /// <summary>
        /// The empty constructor leaves strings null, decimals 0 and dates at MinValue.
        /// </summary>
        public DeliveryOrderAndDispatchDataInfo()
        { }

        /// <summary>
        /// The parameters are positional and many share a type, so swapping two string or decimal
        /// arguments still compiles. For example, lineID comes last, while LINE_ID sits second
        /// among the properties. ACTUAL_EQUIPMENT is not set here and stays null until it is
        /// assigned.
        /// </summary>
        public DeliveryOrderAndDispatchDataInfo(
            string deliveryOrderID, string externOrderID, string ownerID, string customerID,
            DateTime arrivalDate, string transferType, string deliveryOrderType,
            decimal qty, decimal weight, decimal cube,
            string skuID, string packID, string uomID,
            decimal loadingQty, decimal resQty, string pickLocAddrID,
            decimal originalQty, DateTime requestedShipDate, string lineID)
        {
            DELIVERY_ORDER_ID = deliveryOrderID;
            EXTERN_ORDER_ID = externOrderID;
            OWNER_ID = ownerID;
            CUSTOMER_ID = customerID;
            EXPECT_ARRIVAL_DATE = arrivalDate;
            TRANSFER_TYPE = transferType;
            DELIVERY_ORDER_TYPE = deliveryOrderType;
            TOTAL_QTY = qty;
            TOTAL_WEIGHT = weight;
            TOTAL_CUBE = cube;
            SKU_ID = skuID;
            PACK_ID = packID;
            UOM_ID = uomID;
            LOADING_QTY = loadingQty;
            ResQty = resQty;
            START_LOC_ADDR = pickLocAddrID;
            ORIGINAL_QTY = originalQty;
            REQUESTED_SHIP_DATE = requestedShipDate;
            LINE_ID = lineID;
        }
    }
}
