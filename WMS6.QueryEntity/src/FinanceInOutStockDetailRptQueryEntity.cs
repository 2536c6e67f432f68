/*
 * Carries the filter values for the finance version of the logistics-center goods in, out and
 * stock report from the caller to the query code, as a data contract that extends BaseQuery. Each
 * filter is a string kept in a private backing field and exposed through a get/set property marked
 * DataMember. DataContractSerializer therefore writes and reads each filter under its property
 * name, and the fields themselves are never serialized. No property checks, trims or converts its
 * value, so any filter that is never set stays null for whatever code reads the entity.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 物流中心商品进销存统计报表（财务）查询实体类
    /// </summary>
    [DataContract]
    public class FinanceInOutStockDetailRptQueryEntity : BaseQuery
    {
        /// <summary>
        /// Backing fields start as null on a new instance. When a message omits a member, the
        /// serializer leaves the field at that default, so an absent filter arrives as null.
        /// </summary>
        private string _skuId;
        private string _ownerId;
        /// <summary>
        /// Start and end times are raw strings. Nothing here parses them or checks that start comes
        /// before end, so a malformed or reversed range passes through unchanged.
        /// </summary>
        private string _startTime;
        private string _endTime;
        /// <summary>
        /// _showLot is a string rather than a bool, so whatever flag encoding the caller chooses is
        /// stored verbatim.
        /// </summary>
        private string _showLot;
        private string _skuClassId;
        private string _vendorId;
        /// <summary>
        /// The ten lot attribute fields map one to one onto LOT_ATTR01 through LOT_ATTR10. Each
        /// property reads and writes only its own field, so setting one never affects another.
        /// </summary>
        private string _lotAttr01;
        private string _lotAttr02;
        private string _lotAttr03;
        private string _lotAttr04;
        private string _lotAttr05;
        private string _lotAttr06;
        private string _lotAttr07;
        private string _lotAttr08;
        private string _lotAttr09;
        private string _lotAttr10;
        /// <summary>
        /// These two fields back PRODUCE_DATE and EXPIRY_DATE, so the field names differ from the
        /// serialized names. Only the property names appear in the serialized data.
        /// </summary>
        private string _produceDateTime;
        private string _expirationDateTime;
        private string _externalLot;

        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string SkuID
        {
            // DataMember sets no Name here, so this value is serialized under the member name
            // SkuID, with that exact casing.
            get { return _skuId; }
            set { _skuId = value; }
        }
        /// <summary>
        /// 货主
        /// </summary>
        [DataMember]
        public string OwnerID
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public string EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// 显示库存为0的货品
        /// </summary>
        [DataMember]
        public string ShowLot
        {
            get { return _showLot; }
            set { _showLot = value; }
        }
        /// <summary>
        /// 商品类型
        /// </summary>
        [DataMember]
        public string SkuClassID
        {
            get { return _skuClassId; }
            set { _skuClassId = value; }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        [DataMember]
        public string VendorID
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }
        /// <summary>
        /// 货体标签一 
        /// </summary>
        [DataMember]
        public string LOT_ATTR01
        {
            // Upper-case property names such as LOT_ATTR01 become the member names in the
            // serialized data. Renaming one changes the contract that senders and receivers must
            // both match.
            get { return _lotAttr01; }
            set { _lotAttr01 = value; }
        }
        /// <summary>
        /// 货体标签二
        /// </summary>
        [DataMember]
        public string LOT_ATTR02
        {
            get { return _lotAttr02; }
            set { _lotAttr02 = value; }
        }
        /// <summary>
        /// 货体标签三
        /// </summary>
        [DataMember]
        public string LOT_ATTR03
        {
            get { return _lotAttr03; }
            set { _lotAttr03 = value; }
        }
        /// <summary>
        /// 货体标签四
        /// </summary>
        [DataMember]
        public string LOT_ATTR04
        {
            get { return _lotAttr04; }
            set { _lotAttr04 = value; }
        }
        /// <summary>
        /// 货体标签五
        /// </summary>
        [DataMember]
        public string LOT_ATTR05
        {
            get { return _lotAttr05; }
            set { _lotAttr05 = value; }
        }
        /// <summary>
        /// 货体标签六
        /// </summary>
        [DataMember]
        public string LOT_ATTR06
        {
            get { return _lotAttr06; }
            set { _lotAttr06 = value; }
        }
        /// <summary>
        /// 货体标签七
        /// </summary>
        [DataMember]
        public string LOT_ATTR07
        {
            get { return _lotAttr07; }
            set { _lotAttr07 = value; }
        }
        /// <summary>
        /// 货体标签八
        /// </summary>
        [DataMember]
        public string LOT_ATTR08
        {
            get { return _lotAttr08; }
            set { _lotAttr08 = value; }
        }
        /// <summary>
        /// 货体标签九
        /// </summary>
        [DataMember]
        public string LOT_ATTR09
        {
            get { return _lotAttr09; }
            set { _lotAttr09 = value; }
        }
        /// <summary>
        /// 货体标签十
        /// </summary>
        [DataMember]
        public string LOT_ATTR10
        {
            get { return _lotAttr10; }
            set { _lotAttr10 = value; }
        }
        /// <summary>
        /// 生产日期
        /// </summary>
        [DataMember]
        public string PRODUCE_DATE
        {
            // The stored string is returned exactly as the caller supplied it, so its date format
            // is defined only by that caller.
            get { return _produceDateTime; }
            set { _produceDateTime = value; }
        }
        /// <summary>
        /// 失效日期
        /// </summary>
        [DataMember]
        public string EXPIRY_DATE
        {
            get { return _expirationDateTime; }
            set { _expirationDateTime = value; }
        }
        /// <summary>
        /// 送货批次号
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT
        {
            get { return _externalLot; }
            set { _externalLot = value; }
        }
    }
}
