/*
 * Driver statuses as static read-only properties, each returning a fixed mixed-case text, such as
 * "OnTheWay" for ONTHEWAY.
 */
namespace WMS6.Common
{
    /// <summary>
    /// Status of a driver.
    /// </summary>
    public class DriverStatus
    {
        public static string FREE { get { return "Free"; } }
        public static string LOADING { get { return "Loading"; } }
        public static string ONTHEWAY { get { return "OnTheWay"; } }
        public static string BACKHAUL { get { return "BackHaul"; } }
    }
}
