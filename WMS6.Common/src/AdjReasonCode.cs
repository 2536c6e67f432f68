namespace WMS6.Common
{
    /// <summary>
    /// Reason codes of the adjustments that undo a receipt or a shipment.
    /// </summary>
    public class AdjReasonCode
    {
        public static string UnReceive { get { return "UnReceive"; } }
        public static string UnShipping { get { return "UnShipping"; } }
    }
}
