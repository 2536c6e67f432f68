namespace WMS6.Common
{
    /// <summary>
    /// Status of a physical count tag.
    /// </summary>
    public class PhysicalTagStatus
    {
        public static string RCReleased { get { return "RCReleased"; } }
        public static string RecountPrinted { get { return "RecountPrinted"; } }
    }
}
