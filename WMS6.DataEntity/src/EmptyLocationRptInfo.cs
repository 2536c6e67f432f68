/*
 * Holds one row of an empty-location report as a plain data contract. Each private field backs one
 * public property that only reads or writes it, with no validation, parsing or defaulting. Four
 * code members have a T_ companion that their summaries describe as a description, the two
 * capacities are floats, and three string members carry paging counters alongside each row. A row
 * is built either empty and then filled through setters, or through the sixteen-argument
 * constructor, which fills every member except the paging ones.
 */
namespace WMS6.DataEntity
{
    /// <summary>
    /// 库内里面空储位明细表
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class EmptyLocationRptInfo
    {
        /// <summary>
        /// Backing fields start as null strings and 0 floats, and the class never replaces a null,
        /// so a row built with the parameterless constructor reports null for any value not set
        /// afterwards.
        /// </summary>
        private string _loc;
        private string _zoneId;
        private string _locUsage;
        private string _tLocUsage;
        private string _abc;
        private string _tAbc;
        private string _status;
        private string _tStatus;
        private string _logicalLoc;
        private string _locFlag;
        private string _tLocFlag;
        private string _isMultiSku;
        private string _isMultiLot;
        private string _checkDig;
        /// <summary>
        /// The capacities are single-precision floats, so they keep only about seven significant
        /// digits.
        /// </summary>
        private float _cubicCapacity;
        private float _weightCapacity;
        /// <summary>
        /// The paging counters are strings rather than numbers, so a consumer has to parse them.
        /// Nothing here checks that they hold digits or that the current page does not exceed the
        /// total page count.
        /// </summary>
        private string _currentPage;
        private string _totalPagesCount;
        private string _totalRecordsCount;

        /// <summary>
        /// 储位号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LOC
        {

            // Like every accessor in this class, the getter and setter pass the field through
            // unchanged, so empty strings and nulls are stored and returned as given.
            get { return this._loc; }
            set { this._loc = value; }
        }

        /// <summary>
        /// 库区 ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZONE_ID
        {

            get { return this._zoneId; }
            set { this._zoneId = value; }
        }

        /// <summary>
        /// 储位用途码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LOC_USAGE
        {

            get { return this._locUsage; }
            set { this._locUsage = value; }
        }

        /// <summary>
        /// 储位用途码描述
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string T_LOC_USAGE
        {

            get { return this._tLocUsage; }
            set { this._tLocUsage = value; }
        }

        /// <summary>
        /// ABC属性
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ABC
        {

            get { return this._abc; }
            set { this._abc = value; }
        }

        /// <summary>
        /// ABC属性描述
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string T_ABC
        {

            get { return this._tAbc; }
            set { this._tAbc = value; }
        }

        /// <summary>
        /// 储位状态
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STATUS
        {

            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// 储位状态描述
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string T_STATUS
        {

            get { return this._tStatus; }
            set { this._tStatus = value; }
        }

        /// <summary>
        /// 储位逻辑排序
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LOGICAL_LOC
        {

            get { return this._logicalLoc; }
            set { this._logicalLoc = value; }
        }

        /// <summary>
        /// 储位标志
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LOC_FLAG
        {

            get { return this._locFlag; }
            set { this._locFlag = value; }
        }

        /// <summary>
        /// 储位标志描述
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string T_LOC_FLAG
        {

            get { return this._tLocFlag; }
            set { this._tLocFlag = value; }
        }

        /// <summary>
        ///储位混放商品标志
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IS_MULTI_SKU
        {

            get { return this._isMultiSku; }
            set { this._isMultiSku = value; }
        }

        /// <summary>
        /// 储位存不同批号的商品标志
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IS_MULTI_LOT
        {

            get { return this._isMultiLot; }
            set { this._isMultiLot = value; }
        }

        /// <summary>
        /// 校验码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CHECK_DIG
        {

            get { return this._checkDig; }
            set { this._checkDig = value; }
        }

        /// <summary>
        /// 体积容量
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float CUBIC_CAPACITY
        {

            // Because the property is a non-nullable float, a missing capacity cannot be told
            // apart from a real capacity of zero.
            get { return this._cubicCapacity; }
            set { this._cubicCapacity = value; }
        }

        /// <summary>
        /// 重量容量
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float WEIGHT_CAPACITY
        {

            get { return this._weightCapacity; }
            set { this._weightCapacity = value; }
        }

        /// <summary>
        /// 当前页
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CURRENTPAGE
        {

            // Unlike the location data, these three properties are only filled through setters,
            // since neither constructor assigns them.
            get { return this._currentPage; }
            set { this._currentPage = value; }
        }

        /// <summary>
        ///总页数
        /// </summary>
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TOTALPAGESCOUNT
        {
            get { return this._totalPagesCount; }
            set { this._totalPagesCount = value; }

        }
        /// <summary>
        ///总记录数
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TOTALRECORDSCOUNT
        {
            get { return this._totalRecordsCount; }
            set { this._totalRecordsCount = value; }
        }
        /// <summary>
        /// Serves callers that fill rows through setters. It leaves every member at its default:
        /// null for strings and 0 for both capacities.
        /// </summary>
        public EmptyLocationRptInfo()
        {
        }
         /// <summary>
         /// Arguments are positional, and their order differs from the property order. The four
         /// description values come last, after the two capacities, so a caller who passes each
         /// code and its description side by side would put values in the wrong members.
         /// </summary>
         public EmptyLocationRptInfo(
        string loc,
        string zone_id,
        string loc_usage,
        string abc,
        string status,
        string logical_loc,
        string loc_flag,
        string is_multi_sku,
        string is_multi_lot,
        string check_dig,
        float cubic_capacity,
        float weight_capacity,
        string t_loc_usage,
        string t_abc,
        string t_status,
        string t_loc_flag)
        {
        this.LOC=loc;
        this.ZONE_ID=zone_id;
        this.LOC_USAGE=loc_usage;
        this.ABC=abc;
        this.STATUS=status;
        this.LOGICAL_LOC=logical_loc;
        this.LOC_FLAG=loc_flag;
        // The parameter list puts is_multi_sku before is_multi_lot, and these two lines assign
        // them in the opposite order. Each value still goes to its own property, so the order has
        // no effect.
        this.IS_MULTI_LOT=is_multi_lot;
        this.IS_MULTI_SKU=is_multi_sku;
        this.CHECK_DIG=check_dig;
        this.CUBIC_CAPACITY=cubic_capacity;
        this.WEIGHT_CAPACITY=weight_capacity;
        // Descriptions are stored independently of their codes. Nothing checks that a description
        // matches the code passed earlier in the argument list.
        this.T_LOC_USAGE = t_loc_usage;
        this.T_ABC = t_abc;
        this.T_STATUS = t_status;
        this.T_LOC_FLAG = t_loc_flag;
        }
       
    
    }
}
