/*
 * Packs twenty-three string filters for a stock report into a data contract derived from
 * BaseQuery, each exposed as a DataMember property over its own private field. The accessors only
 * store and return values, so empty strings, nulls and badly formed dates pass through untouched
 * and no interpretation of them happens in this class.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// 库存统计表查询实体
    /// </summary>
    [DataContract]
    public class StockRptQueryEntity : BaseQuery
    {
        private string _OWNER_ID;
        [DataMember]
        public string OWNER_ID
        {
            get { return _OWNER_ID; }
            set { _OWNER_ID = value; }
        }

        private string _SKU_ID;
        [DataMember]
        public string SKU_ID
        {
            get { return _SKU_ID; }
            set { _SKU_ID = value; }
        }

        private string _DESCR;
        [DataMember]
        public string DESCR
        {
            get { return _DESCR; }
            set { _DESCR = value; }
        }

        private string _SKU_CLASS_ID;
        [DataMember]
        public string SKU_CLASS_ID
        {
            get { return _SKU_CLASS_ID; }
            set { _SKU_CLASS_ID = value; }
        }

        /// <summary>
        /// ISHISTORY is a string rather than a bool, so this contract does not limit it to two
        /// values; whatever text the caller sets is sent as is.
        /// </summary>
        private string _ISHISTORY;
        [DataMember]
        public string ISHISTORY
        {
            get { return _ISHISTORY; }
            set { _ISHISTORY = value; }
        }

        private string _VENDOR_ID;
        [DataMember]
        public string VENDOR_ID
        {
            get { return _VENDOR_ID; }
            set { _VENDOR_ID = value; }
        }

        /// <summary>
        /// LOC_ID is a different contract name from LOC in LocationRptQueryEntity, so the two
        /// cannot be exchanged by name matching.
        /// </summary>
        private string _LOC_ID;
        [DataMember]
        public string LOC_ID
        {
            get { return _LOC_ID; }
            set { _LOC_ID = value; }
        }

        private string _LPN_ID;
        [DataMember]
        public string LPN_ID
        {
            get { return _LPN_ID; }
            set { _LPN_ID = value; }
        }

        /// <summary>
        /// LOT sits beside LOT_ATTR01 through LOT_ATTR10 and EXTERNAL_LOT as distinct members;
        /// setting one does not fill or clear any other.
        /// </summary>
        private string _LOT;
        [DataMember]
        public string LOT
        {
            get { return _LOT; }
            set { _LOT = value; }
        }

        /// <summary>
        /// Members carry no Order, so DataContractSerializer writes them alphabetically after the
        /// BaseQuery members; LOT_ATTR10 sorts after LOT_ATTR09 only because both use two-digit
        /// suffixes.
        /// </summary>
        private string _LOT_ATTR01;
        [DataMember]
        public string LOT_ATTR01
        {
            get { return _LOT_ATTR01; }
            set { _LOT_ATTR01 = value; }
        }

        private string _LOT_ATTR02;
        [DataMember]
        public string LOT_ATTR02
        {
            get { return _LOT_ATTR02; }
            set { _LOT_ATTR02 = value; }
        }

        private string _LOT_ATTR03;
        [DataMember]
        public string LOT_ATTR03
        {
            get { return _LOT_ATTR03; }
            set { _LOT_ATTR03 = value; }
        }

        private string _LOT_ATTR04;
        [DataMember]
        public string LOT_ATTR04
        {
            get { return _LOT_ATTR04; }
            set { _LOT_ATTR04 = value; }
        }

        private string _LOT_ATTR05;
        [DataMember]
        public string LOT_ATTR05
        {
            get { return _LOT_ATTR05; }
            set { _LOT_ATTR05 = value; }
        }

        private string _LOT_ATTR06;
        [DataMember]
        public string LOT_ATTR06
        {
            get { return _LOT_ATTR06; }
            set { _LOT_ATTR06 = value; }
        }

        private string _LOT_ATTR07;
        [DataMember]
        public string LOT_ATTR07
        {
            get { return _LOT_ATTR07; }
            set { _LOT_ATTR07 = value; }
        }

        private string _LOT_ATTR08;
        [DataMember]
        public string LOT_ATTR08
        {
            get { return _LOT_ATTR08; }
            set { _LOT_ATTR08 = value; }
        }

        private string _LOT_ATTR09;
        [DataMember]
        public string LOT_ATTR09
        {
            get { return _LOT_ATTR09; }
            set { _LOT_ATTR09 = value; }
        }

        private string _LOT_ATTR10;
        [DataMember]
        public string LOT_ATTR10
        {
            get { return _LOT_ATTR10; }
            set { _LOT_ATTR10 = value; }
        }

        /// <summary>
        /// The three date filters are strings with no format or ordering check, so PRODUCE_DATE,
        /// EXPIRY_DATE and RECEIPT_DATE may each be null, empty or any text.
        /// </summary>
        private string _PRODUCE_DATE;
        [DataMember]
        public string PRODUCE_DATE
        {
            get { return _PRODUCE_DATE; }
            set { _PRODUCE_DATE = value; }
        }

        private string _EXPIRY_DATE;
        [DataMember]
        public string EXPIRY_DATE
        {
            get { return _EXPIRY_DATE; }
            set { _EXPIRY_DATE = value; }
        }

        private string _RECEIPT_DATE;
        [DataMember]
        public string RECEIPT_DATE
        {
            get { return _RECEIPT_DATE; }
            set { _RECEIPT_DATE = value; }
        }

        /// <summary>
        /// An unset string member is still written as a nil element, since DataMember defaults
        /// EmitDefaultValue to true; a receiver therefore sees null rather than a missing member.
        /// </summary>
        private string _EXTERNAL_LOT;
        [DataMember]
        public string EXTERNAL_LOT
        {
            get { return _EXTERNAL_LOT; }
            set { _EXTERNAL_LOT = value; }
        }
    }
}
