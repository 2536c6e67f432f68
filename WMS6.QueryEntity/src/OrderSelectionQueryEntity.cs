using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Order Selection query conditions
    /// </summary>
    [DataContract]
    public class OrderSelectionQueryEntity : BaseQuery
    {
        /// <summary>
        /// Order Selection ID
        /// </summary>
        [DataMember]
        public string OrderSelectionID { get; set; }

        /// <summary>
        /// Is Default
        /// </summary>
        [DataMember]
        public string IsDefault { get; set; }

        /// <summary>
        /// Order Status Start
        /// </summary>
        [DataMember]
        public string OrderStatusStart { get; set; }

        /// <summary>
        /// Order Status End
        /// </summary>
        [DataMember]
        public string OrderStatusEnd { get; set; }

        /// <summary>
        /// Order Date Start
        /// </summary>
        [DataMember]
        public string OrderDateStart { get; set; }

        /// <summary>
        /// Order Date End
        /// </summary>
        [DataMember]
        public string OrderDateEnd { get; set; }

        /// <summary>
        /// Delivery Date Start
        /// </summary>
        [DataMember]
        public string DeliveryDateStart { get; set; }

        /// <summary>
        /// Delivery Date End
        /// </summary>
        [DataMember]
        public string DeliveryDateEnd { get; set; }

        /// <summary>
        /// Order Type Start
        /// </summary>
        [DataMember]
        public string OrderTypeStart { get; set; }

        /// <summary>
        /// Order Type End
        /// </summary>
        [DataMember]
        public string OrderTypeEnd { get; set; }

        /// <summary>
        /// Order Group Start
        /// </summary>
        [DataMember]
        public string OrderGroupStart { get; set; }

        /// <summary>
        /// Order Group End
        /// </summary>
        [DataMember]
        public string OrderGroupEnd { get; set; }

        /// <summary>
        /// Order Priority Start
        /// </summary>
        [DataMember]
        public string OrderPriorityStart { get; set; }

        /// <summary>
        /// Order Priority End
        /// </summary>
        [DataMember]
        public string OrderPriorityEnd { get; set; }

        /// <summary>
        /// Owner Id Start
        /// </summary>
        [DataMember]
        public string OwnerIdStart { get; set; }

        /// <summary>
        /// Owner Id End
        /// </summary>
        [DataMember]
        public string OwnerIdEnd { get; set; }

        /// <summary>
        /// Order Id Start
        /// </summary>
        [DataMember]
        public string OrderIdStart { get; set; }

        /// <summary>
        /// Order Id End
        /// </summary>
        [DataMember]
        public string OrderIdEnd { get; set; }

        /// <summary>
        /// Extern Order Id Start
        /// </summary>
        [DataMember]
        public string ExternOrderIdStart { get; set; }

        /// <summary>
        /// Extern Order Id End
        /// </summary>
        [DataMember]
        public string ExternOrderIdEnd { get; set; }

        /// <summary>
        /// Consignee Id Start
        /// </summary>
        [DataMember]
        public string ConsigneeIdStart { get; set; }

        /// <summary>
        /// Consignee Id End
        /// </summary>
        [DataMember]
        public string ConsigneeIdEnd { get; set; }

        /// <summary>
        /// Carrier Id Start
        /// </summary>
        [DataMember]
        public string CarrierIdStart { get; set; }

        /// <summary>
        /// Carrier Id End
        /// </summary>
        [DataMember]
        public string CarrierIdEnd { get; set; }

        /// <summary>
        /// Route Start
        /// </summary>
        [DataMember]
        public string RouteStart { get; set; }

        /// <summary>
        /// Route End
        /// </summary>
        [DataMember]
        public string RouteEnd { get; set; }

        /// <summary>
        /// Door Start
        /// </summary>
        [DataMember]
        public string DoorStart { get; set; }

        /// <summary>
        /// Door End
        /// </summary>
        [DataMember]
        public string DoorEnd { get; set; }

        /// <summary>
        /// Stop Start
        /// </summary>
        [DataMember]
        public string StopStart { get; set; }

        /// <summary>
        /// Stop End
        /// </summary>
        [DataMember]
        public string StopEnd { get; set; }

        /// <summary>
        /// Load Id Start
        /// </summary>
        [DataMember]
        public string LoadIdStart { get; set; }

        /// <summary>
        /// Load Id End
        /// </summary>
        [DataMember]
        public string LoadIdEnd { get; set; }

        /// <summary>
        /// Company Start
        /// </summary>
        [DataMember]
        public string CompanyStart { get; set; }

        /// <summary>
        /// Company End
        /// </summary>
        [DataMember]
        public string CompanyEnd { get; set; }

        /// <summary>
        /// State Start
        /// </summary>
        [DataMember]
        public string StateStart { get; set; }

        /// <summary>
        /// State End
        /// </summary>
        [DataMember]
        public string StateEnd { get; set; }

        /// <summary>
        /// Zip Start
        /// </summary>
        [DataMember]
        public string ZipStart { get; set; }

        /// <summary>
        /// Zip End
        /// </summary>
        [DataMember]
        public string ZipEnd { get; set; }

        /// <summary>
        /// City Begin
        /// </summary>
        [DataMember]
        public string CityBegin { get; set; }

        /// <summary>
        /// City End
        /// </summary>
        [DataMember]
        public string CityEnd { get; set; }

        /// <summary>
        /// Carton Group
        /// </summary>
        [DataMember]
        public string CartonGroup { get; set; }

        /// <summary>
        /// Enable Packing
        /// </summary>
        [DataMember]
        public string EnablePacking { get; set; }

        /// <summary>
        /// Max Orders
        /// </summary>
        [DataMember]
        public string MaxOrders { get; set; }

        /// <summary>
        /// Batch Pick Max Cube
        /// </summary>
        [DataMember]
        public string BatchPickMaxCube { get; set; }

        /// <summary>
        /// Batch Pick Max Count
        /// </summary>
        [DataMember]
        public string BatchPickMaxCount { get; set; }

        /// <summary>
        /// Order Handing Type Start
        /// </summary>
        [DataMember]
        public string OrderHandingTypeStart { get; set; }

        /// <summary>
        /// Order Handing Type End
        /// </summary>
        [DataMember]
        public string OrderHandingTypeEnd { get; set; }

        /// <summary>
        /// Sku Class Id Start
        /// </summary>
        [DataMember]
        public string SkuClassIdStart { get; set; }

        /// <summary>
        /// Sku Class Id End
        /// </summary>
        [DataMember]
        public string SkuClassIdEnd { get; set; }

        /// <summary>
        /// Sku Group Start
        /// </summary>
        [DataMember]
        public string SkuGroupStart { get; set; }

        /// <summary>
        /// Sku Group End
        /// </summary>
        [DataMember]
        public string SkuGroupEnd { get; set; }

        /// <summary>
        /// Sku Group2 Start
        /// </summary>
        [DataMember]
        public string SkuGroup2Start { get; set; }

        /// <summary>
        /// Sku Group2 End
        /// </summary>
        [DataMember]
        public string SkuGroup2End { get; set; }

        /// <summary>
        /// Sku Id Start
        /// </summary>
        [DataMember]
        public string SkuIdStart { get; set; }

        /// <summary>
        /// Sku Id End
        /// </summary>
        [DataMember]
        public string SkuIdEnd { get; set; }

        /// <summary>
        /// Abc Start
        /// </summary>
        [DataMember]
        public string AbcStart { get; set; }

        /// <summary>
        /// Abc End
        /// </summary>
        [DataMember]
        public string AbcEnd { get; set; }

        /// <summary>
        /// Lot Start
        /// </summary>
        [DataMember]
        public string LotStart { get; set; }

        /// <summary>
        /// Lot End
        /// </summary>
        [DataMember]
        public string LotEnd { get; set; }

        /// <summary>
        /// Udf1 Start
        /// </summary>
        [DataMember]
        public string Udf1Start { get; set; }

        /// <summary>
        /// Udf1 End
        /// </summary>
        [DataMember]
        public string Udf1End { get; set; }

        /// <summary>
        /// Udf2 Start
        /// </summary>
        [DataMember]
        public string Udf2Start { get; set; }

        /// <summary>
        /// Udf2 End
        /// </summary>
        [DataMember]
        public string Udf2End { get; set; }

        /// <summary>
        /// Udf3 Start
        /// </summary>
        [DataMember]
        public string Udf3Start { get; set; }

        /// <summary>
        /// Udf3 End
        /// </summary>
        [DataMember]
        public string Udf3End { get; set; }

        /// <summary>
        /// Udf4 Start
        /// </summary>
        [DataMember]
        public string Udf4Start { get; set; }

        /// <summary>
        /// Udf4 End
        /// </summary>
        [DataMember]
        public string Udf4End { get; set; }

        /// <summary>
        /// Udf5 Start
        /// </summary>
        [DataMember]
        public string Udf5Start { get; set; }

        /// <summary>
        /// Udf5 End
        /// </summary>
        [DataMember]
        public string Udf5End { get; set; }
    }
}
