/*
 * Carries one row of a storage-location report through a DataContract: location code, zone, usage,
 * ABC class, status, flags, mixing options, check digit and volume figures. Several coded values
 * are paired with a T_ property holding the display text, described as Chinese, so a caller fills
 * both. The seventeen-argument constructor copies each report column into its backing field. The
 * three paging properties are set separately, so each row can also carry the page index and totals
 * of the query it came from. Only members marked DataMember are serialized.
 */
using System.Runtime.Serialization;



namespace WMS6.DataEntity

{
    /// <summary>

    /// 添加库位报表实体类LocationRptInfo 

    /// 创建时间：2010-04-28

    /// </summary>

    [DataContract]

    public class LocationRptInfo

    {

        /// <summary>

        /// 构造函数

            /// </summary>

        public LocationRptInfo()

        {
        }



        /// <summary>
        ///  构造函数

        /// </summary>

        public LocationRptInfo(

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

            string cube_onhand_percentage,

            float cube_onhand,

                        string t_loc_usage,

            string t_abc,

            string t_status,
            string t_loc_flag
            )

        {

            // Each argument goes to the property whose name is that argument in upper case. The
            // paging properties are not touched here and stay null until they are set.
            this.LOC = loc;

            this.ZONE_ID = zone_id;

            this.LOC_USAGE = loc_usage;

            this.ABC = abc;

            this.STATUS = status;

            this.LOGICAL_LOC = logical_loc;

            this.LOC_FLAG = loc_flag;

            this.IS_MULTI_SKU = is_multi_sku;

            this.IS_MULTI_LOT = is_multi_lot;

            this.CHECK_DIG = check_dig;

            // Capacity and on-hand volume arrive as float, so values with more than about seven
            // significant digits lose precision.
            this.CUBIC_CAPACITY = cubic_capacity;

            // The percentage is taken as a ready-made string, and nothing in this class computes
            // it from CUBIC_CAPACITY and CUBE_ONHAND. Changing either volume leaves it as it was.
            this.CUBE_ONHAND_PERCENTAGE = cube_onhand_percentage;

            this.CUBE_ONHAND = cube_onhand;

            // The T_ arguments come last in the parameter list, even though their properties sit
            // next to the coded ones. Callers passing positional arguments have to follow this
            // order, not the property order.
            this.T_LOC_USAGE = t_loc_usage;

            this.T_ABC = t_abc;

            this.T_STATUS = t_status;
            this.T_LOC_FLAG = t_loc_flag;

        }



        /// <summary>

        /// 库位

        /// </summary>

        private string loc;

        /// <summary>
        /// No Name is given, so the serialized member name is the property name LOC. Renaming the
        /// property changes the contract seen by the other side.
        /// </summary>
        [DataMember]

        public string LOC

        {

            get { return loc; }

            set { loc = value; }

        }



        /// <summary>

        /// 库区

        /// </summary>

        private string zoneId;

        [DataMember]

        public string ZONE_ID

        {

            get { return zoneId; }

            set { zoneId = value; }

        }



        /// <summary>

        /// 库位用途

        /// </summary>

        private string locUsage;

        [DataMember]

        public string LOC_USAGE

        {

            get { return locUsage; }

            set { locUsage = value; }

        }



        /// <summary>

        /// 库位用途(中文)

        /// </summary>

        private string tLocUsage;

        /// <summary>
        /// Holds the display text for LOC_USAGE. The two are independent properties, so nothing
        /// here keeps them in step.
        /// </summary>
        [DataMember]

        public string T_LOC_USAGE

        {

            get { return tLocUsage; }

            set { tLocUsage = value; }

        }



        /// <summary>

        /// ABC等级

        /// </summary>

        private string abc;

        [DataMember]

        public string ABC

        {

            get { return abc; }

            set { abc = value; }

        }



        /// <summary>

        /// ABC等级（中文）

        /// </summary>

        private string tAbc;

        [DataMember]

        public string T_ABC

        {

            get { return tAbc; }

            set { tAbc = value; }

        }



        /// <summary>

        /// 库位状态

        /// </summary>

        private string status;

        [DataMember]

        public string STATUS

        {

            get { return status; }

            set { status = value; }

        }



        /// <summary>

        /// 库位状态(中文)

        /// </summary>

        private string tStatus;

        [DataMember]

        public string T_STATUS

        {

            get { return tStatus; }

            set { tStatus = value; }

        }



        /// <summary>

        /// 逻辑库位

        /// </summary>

        private string logicalLoc;

        [DataMember]

        public string LOGICAL_LOC

        {

            get { return logicalLoc; }

            set { logicalLoc = value; }

        }



        /// <summary>

        /// 库位标签

        /// </summary>

        private string locFlag;

        [DataMember]

        public string LOC_FLAG

        {

            get { return locFlag; }

            set { locFlag = value; }

        }



        /// <summary>

        /// 库位标签(中文)

        /// </summary>

        private string tLocFlag;

        [DataMember]

        public string T_LOC_FLAG

        {

            get { return tLocFlag; }

            set { tLocFlag = value; }

        }



        /// <summary>

        /// 混放商品

        /// </summary>

        private string isMultiSku;

        /// <summary>
        /// Stored as a string rather than a bool, so this class does not fix which values mean
        /// mixed or not mixed.
        /// </summary>
        [DataMember]

        public string IS_MULTI_SKU

        {

            get { return isMultiSku; }

            set { isMultiSku = value; }

        }



        /// <summary>

        /// 混放批次

        /// </summary>

        private string isMultiLot;

        [DataMember]

        public string IS_MULTI_LOT

        {

            get { return isMultiLot; }

            set { isMultiLot = value; }

        }



        /// <summary>

        /// 库位校验

        /// </summary>

        private string checkDig;

        [DataMember]

        public string CHECK_DIG

        {

            get { return checkDig; }

            set { checkDig = value; }

        }



        /// <summary>

        /// 库存体积

        /// </summary>

        private float cubicCapacity;

        [DataMember]

        public float CUBIC_CAPACITY

        {

            get { return cubicCapacity; }

            set { cubicCapacity = value; }

        }



        /// <summary>

        /// 库容% 

        /// </summary>

        private string cubeOnhandPercentage;

        /// <summary>
        /// Kept as text, so any formatting such as a percent sign or decimal places comes from
        /// whoever sets it.
        /// </summary>
        [DataMember]

        public string CUBE_ONHAND_PERCENTAGE

        {

            get { return cubeOnhandPercentage; }

            set { cubeOnhandPercentage = value; }

        }



        /// <summary>

        /// 体积

        /// </summary>

        private float cubeOnhand;

        [DataMember]

        public float CUBE_ONHAND

        {

            get { return cubeOnhand; }

            set { cubeOnhand = value; }

        }





        /// <summary>

        /// 当前页面索引

        /// </summary>

        private string currentPage;

        /// <summary>
        /// Paging values are kept as strings on every row. A consumer has to parse them before
        /// doing arithmetic, such as checking whether CURRENTPAGE is below TOTALPAGESCOUNT.
        /// </summary>
        [DataMember]

        public string CURRENTPAGE

        {

            get { return currentPage; }

            set { currentPage = value; }

        }



        /// <summary>

        /// 总页面数

        /// </summary>

        private string totalPagesCount;

        [DataMember]

        public string TOTALPAGESCOUNT

        {



            get { return totalPagesCount; }

            set { totalPagesCount = value; }

        }



        /// <summary>

        /// 总记录数

        /// </summary>

        private string totalRecordsCount;

        /// <summary>
        /// Together with the two page properties, this is the only state the constructor does not
        /// set. A deserialized instance holds whatever the sender included.
        /// </summary>
        [DataMember]

        public string TOTALRECORDSCOUNT

        {

            get { return totalRecordsCount; }

            set { totalRecordsCount = value; }

        }

    }

}
