/*
 * Static read-only update-kind codes; each getter returns a string equal to its own property name.
 */
namespace WMS6.DataEntity
{
    public class LpnUpdateType
    {
        /// <summary>
        /// Qty即修改可用数量
        /// </summary>
        public static string Qty { get { return "Qty"; } }

        /// <summary>
        /// Status即修改LPN的状态
        /// </summary>
        public static string Status { get { return "Status"; } }
    }
}
