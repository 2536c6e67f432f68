namespace WMS6.Common
{
    /// <summary>
    /// Status of a bill of lading line.
    /// </summary>
    public class BolDetailStatus
    {
        public static string NEW { get { return "New"; } }
        public static string ONTHEWAY { get { return "OnTheWay"; } }
    }
}
