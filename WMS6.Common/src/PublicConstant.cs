/*
 * Groups constants in two nested classes, ERROR_CODE and GRAPHIC_MENU_CODE. Being const, their
 * values are compiled into the code that uses them.
 */
namespace WMS6.Common
{
    /// <summary>
    /// Message codes and the table names that audit rows are written under.
    /// </summary>
    public class PublicConstant
    {
        public class ERROR_CODE
        {
            public const string C001 = "C001";
            public const string C002 = "C002";
            public const string F5300_001 = "F5300_001";
            public const string F5300_002 = "F5300_002";
            public const string F5300_003 = "F5300_003";
            public const string F5300_004 = "F5300_004";
        }

        /// <summary>
        /// Each value equals the constant's own name, e.g. TRANSFER_DETAIL is "TRANSFER_DETAIL".
        /// </summary>
        public class GRAPHIC_MENU_CODE
        {
            public const string ADJUSTMENT_DETAIL = "ADJUSTMENT_DETAIL";
            public const string ITEM_NO = "ITEM_NO";
            public const string TRANSFER = "TRANSFER";
            public const string TRANSFER_DETAIL = "TRANSFER_DETAIL";
        }
    }
}
