namespace WMS6.Common
{
    /// <summary>
    /// Record types of the filter configurations.
    /// </summary>
    public class FilterRecordType
    {
        public static string LocSel { get { return "LocSel"; } }
    }
}
