/*
 * Holds message codes as string constants whose values equal their names, so a caller can pass one
 * straight to PublicMethod, where the code itself serves as the message text.
 */
namespace WMS6.Common
{
    /// <summary>
    /// Message codes of the BOM and cycle count screens.
    /// </summary>
    public class MessageConstant
    {
        public const string C001 = "C001";
        public const string C002 = "C002";
        public const string F2270_001 = "F2270_001";
        public const string F2270_002 = "F2270_002";
        public const string F2270_003 = "F2270_003";
        public const string F2270_004 = "F2270_004";
        public const string F2270_005 = "F2270_005";
        public const string F2270_006 = "F2270_006";
        public const string F2270_007 = "F2270_007";
    }
}
