/*
 * Exposes delivery order statuses as static read-only properties. Each returns a fixed mixed-case
 * text, for instance PARTDISPATCHED gives "PartDispatched", so stored values match that text, not
 * the property name.
 */
namespace WMS6.Common
{
    /// <summary>
    /// Status of a delivery order and its lines.
    /// </summary>
    public class DeliveryOrderStatus
    {
        public static string NEW { get { return "New"; } }
        public static string PARTDISPATCHED { get { return "PartDispatched"; } }
        public static string DISPATCHED { get { return "Dispatched"; } }
        public static string PARTLOADED { get { return "PartLoaded"; } }
        public static string LOADED { get { return "Loaded"; } }
        public static string INTRANSIT { get { return "InTransit"; } }
        public static string POD { get { return "POD"; } }
        public static string SIGNOFF { get { return "SignOff"; } }
    }
}
