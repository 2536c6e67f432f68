namespace WMS6.Common
{
    /// <summary>
    /// Which quantity of an in-transit line an update changes.
    /// </summary>
    public class IntransitUpdateType
    {
        public static string ReceivedQty { get { return "ReceivedQty"; } }
        public static string ShippedQty { get { return "ShippedQty"; } }
    }
}
