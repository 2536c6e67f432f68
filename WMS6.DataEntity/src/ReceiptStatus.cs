/*
 * Supplies five receipt status strings as static getter-only properties, so callers compare or
 * store the same text; the constructor does nothing.
 */
using System.Data.SqlClient;

namespace WMS6.DataEntity
{
    public class ReceiptStatus
    {
        public ReceiptStatus()
        {
        }

        public static string New{ get{return "New";} }
        public static string InReceiving{ get{return "InReceiving";} }
        public static string ReceivedComplete{ get{return "ReceivedComplete";} }
        public static string Closed{ get{return "Closed";} }
        public static string Cancelled{ get{return "Cancelled";} }
    }
}
