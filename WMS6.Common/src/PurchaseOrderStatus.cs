namespace WMS6.Common
{
    /// <summary>
    /// Status of a purchase order.
    /// </summary>
    public class PurchaseOrderStatus
    {
        public static string Closed { get { return "Closed"; } }
    }
}
