namespace WMS6.Common
{
    /// <summary>
    /// Hold status of inventory.
    /// </summary>
    public class InvHoldStatus
    {
        public static string HOLD { get { return "HOLD"; } }
        public static string OK { get { return "OK"; } }
    }
}
