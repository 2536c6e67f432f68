namespace WMS6.Common
{
    /// <summary>
    /// Table names that the BLL passes to the data access.
    /// </summary>
    public class Tables
    {
        public static string Bom { get { return "BOM"; } }
        public static string BomDetail { get { return "BOM_DETAIL"; } }
        public static string CycleCountRelease { get { return "CYCLE_COUNT_RELEASE"; } }
    }
}
