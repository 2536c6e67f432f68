/*
 * Holds the status strings for transport equipment as static read-only properties.
 */
namespace WMS6.DataEntity
{
    public class TransportEquipmentStatus
    {
         /// <summary>
         /// The property names are upper case but the values are mixed case, e.g. ONTHEWAY returns
         /// "OnTheWay".
         /// </summary>
         public static string FREE { get { return "Free"; } }
        public static string LOADING { get { return "Loading"; } }
        public static string ONTHEWAY { get { return "OnTheWay"; } }
        public static string BACKHAUL { get { return "BackHaul"; } }
    }
}
