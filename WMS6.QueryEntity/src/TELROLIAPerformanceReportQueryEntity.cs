/*
 * Holds the string filters for the ASN distribution performance report, including a receipt,
 * vendor details, SKU and lot values, and an unloading time window. It is a data contract
 * extending BaseQuery, and each filter is a field exposed through a DataMember property named like
 * its field without the leading underscore. The serialized member names are therefore the
 * upper-case property names, and every value is stored and returned unchanged.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// ASN配货单绩效统计Entity
    /// </summary>
    [DataContract]
    public class TELROLIAPerformanceReportQueryEntity : BaseQuery
    {
        /// <summary>
        /// These fields have no access modifier, so they are private by default. Under DataContract
        /// only the DataMember properties below are serialized.
        /// </summary>
        string _RECEIPT_ID;
        string _VENDOR_CITY;
        string _VENDOR_NAME;
        string _SKU_ID;
        string _EXTERNAL_LOT;
        string _CREATED_DATE;
        string _UDF10;
        string _LOT_ATTR01;
        /// <summary>
        /// START_DATETIME and END_DATETIME bound the unloading window as raw strings. Nothing here
        /// parses them or checks their order, so the consuming query decides how they are compared.
        /// </summary>
        string _START_DATETIME;
        string _END_DATETIME;
        /// <summary>
        /// 入库通知单
        /// </summary>
        [DataMember]
        public string RECEIPT_ID
        {
            get { return _RECEIPT_ID; }
            set { _RECEIPT_ID = value; }
        }
        /// <summary>
        /// 城市
        /// </summary>
        [DataMember]
        public string VENDOR_CITY
        {
            get { return _VENDOR_CITY; }
            set { _VENDOR_CITY = value; }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        [DataMember]
        public string VENDOR_NAME
        {
            get { return _VENDOR_NAME; }
            set { _VENDOR_NAME = value; }
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string SKU_ID
        {
            get { return _SKU_ID; }
            set { _SKU_ID = value; }
        }
        /// <summary>
        /// 送货批次号
        /// </summary>
        [DataMember]
        public string EXTERNAL_LOT
        {
            get { return _EXTERNAL_LOT; }
            set { _EXTERNAL_LOT = value; }
        }
        /// <summary>
        /// 计划送货日期
        /// </summary>
        [DataMember]
        public string CREATED_DATE
        {
            // Like the other dates in this entity, CREATED_DATE is a string, so parsing and
            // comparing it is left to the code that consumes the entity.
            get { return _CREATED_DATE; }
            set { _CREATED_DATE = value; }
        }
        /// <summary>
        /// 预计送货时间
        /// </summary>
        [DataMember]
        public string UDF10
        {
            // UDF10 holds any string the caller sets and applies no date format or validation.
            get { return _UDF10; }
            set { _UDF10 = value; }
        }
        /// <summary>
        /// 到货批次
        /// </summary>
        [DataMember]
        public string LOT_ATTR01
        {
            // This LOT_ATTR01 is independent of the same-named property on the finance report
            // entity. Each class is its own data contract.
            get { return _LOT_ATTR01; }
            set { _LOT_ATTR01 = value; }
        }
        /// <summary>
        /// 卸货开始时间
        /// </summary>
        [DataMember]
        public string START_DATETIME
        {
            get { return _START_DATETIME; }
            set { _START_DATETIME = value; }
        }
        /// <summary>
        /// 卸货结束时间
        /// </summary>
        [DataMember]
        public string END_DATETIME
        {
            get { return _END_DATETIME; }
            set { _END_DATETIME = value; }
        }
    }
}
