namespace WMS6.DataEntity
{
    /// <summary>
    /// How a tariff is charged: at a fixed rate, or by a calendar group.
    /// </summary>
    public class TariffType
    {
        public static string Fixed { get { return "Fixed"; } }
        public static string CalendarGroup { get { return "CalendarGroup"; } }
    }
}
