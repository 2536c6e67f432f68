namespace WMS6.Common
{
    /// <summary>
    /// Constants that the BLL compares with and passes on.
    /// </summary>
    public class ConstUtils
    {
        public const string COMMON_STR_YES = "Y";
        public const string COMMON_STR_NO = "N";
        public const string COMMON_STR_OK = "OK";
        /// <summary>
        /// WH_DB_NAME of the global database's row in sysadm.DB_CONFIG.
        /// </summary>
        public const string CONST_GLOBAL_SETTING = "GLOBAL";
        /// <summary>
        /// The prefix of the global database's tables.
        /// </summary>
        public const string CONST_GLOBAL_TABLE = "sysadm.";
        public const string CONST_IS_AUDIT_ACTIVE = "Y";
        /// <summary>
        /// The location that received goods go to when a receipt line names none.
        /// </summary>
        public const string CONST_DETAIL_RECEIVING_LOC = "STAGE";
        public const string ERROR_CODE_C001 = "C001";
        public const string ERROR_CODE_C002 = "C002";
        public const string ERROR_CODE_F2130_002 = "F2130_002";
        public const string ERROR_CODE_F4200_006 = "F4200_006";
        public const string ERROR_CODE_F4200_010 = "F4200_010";
        public const string ERROR_CODE_F4200_011 = "F4200_011";
        public const string ERROR_CODE_F4200_012 = "F4200_012";
        public const string ERROR_CODE_F4200_013 = "F4200_013";
        public const string ERROR_CODE_F4200_014 = "F4200_014";
        public const string ERROR_CODE_F4200_015 = "F4200_015";
        public const string ERROR_CODE_F4200_025 = "F4200_025";
        public const string LOT_ATTR01 = "LOT_ATTR01";
        public const string LOT_ATTR02 = "LOT_ATTR02";
        public const string LOT_ATTR03 = "LOT_ATTR03";
        public const string LOT_ATTR04 = "LOT_ATTR04";
        public const string LOT_ATTR05 = "LOT_ATTR05";
        public const string LOT_ATTR06 = "LOT_ATTR06";
        public const string LOT_ATTR07 = "LOT_ATTR07";
        public const string LOT_ATTR08 = "LOT_ATTR08";
    }
}
