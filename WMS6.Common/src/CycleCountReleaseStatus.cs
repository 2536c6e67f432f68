namespace WMS6.Common
{
    /// <summary>
    /// Status of a released cycle count.
    /// </summary>
    public class CycleCountReleaseStatus
    {
        public static string New { get { return "New"; } }
        public static string InCounting { get { return "InCounting"; } }
        public static string Counted { get { return "Counted"; } }
    }
}
