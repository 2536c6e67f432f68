/*
 * Priorities are digit strings, "5" and "9", so they compare as text.
 */
namespace WMS6.Common
{
    /// <summary>
    /// Task priorities.
    /// </summary>
    public class TaskPriority
    {
        public static string five { get { return "5"; } }
        public static string nine { get { return "9"; } }
    }
}
