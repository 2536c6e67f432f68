/*
 * Static read-only properties supplying the fixed inbound and outbound codes.
 */
namespace WMS6.DataEntity
{
    public class LpnDocType
    {
        public static string InBound { get { return "IN"; } }
        public static string OutBound { get { return "OT"; } }
    }
}
