/*
 * Holds a fixed set of update tokens: every property is static and read-only, and returns a
 * literal equal to its own name, so a member reference and its matching text are interchangeable.
 */
namespace WMS6.DataEntity
{    
    /// <summary>
    /// 选择性更新属性，傻瓜式赋值
    /// </summary>
    public class InvLotLocLpnUpdateType
    {
        /// <summary>
        /// Has no backing field, so the value cannot be reassigned. String literals are interned,
        /// so each call returns the same instance.
        /// </summary>
        public static string Qty { get { return "Qty"; } }
        public static string Status { get { return "Status"; } }
        public static string AllocatedQty { get { return "AllocatedQty"; } }
        /// <summary>
        /// This token is distinct from AllocatedQty even though its name contains that one, so
        /// callers must compare whole strings rather than match substrings.
        /// </summary>
        public static string FromLocAllocatedQty { get { return "FromLocAllocatedQty"; } }
        public static string PickedQty { get { return "PickedQty"; } }
        public static string ToLocPickedQty { get { return "ToLocPickedQty"; } }
        public static string ShippedQty { get { return "ShippedQty"; } }
        public static string ExpectedQty { get { return "ExpectedQty"; } }
        public static string PickInProcessQty { get { return "PickInProcessQty"; } }
        public static string ArchiveQty { get { return "ArchiveQty"; } }
        public static string PendingMoveIn { get { return "PendingMoveIn"; } }
        /// <summary>
        /// 拣货库存量，不包括计算待减少-批次
        /// </summary>
        public static string PickedQtyOnly { get { return "PickedQtyOnly"; } }
        /// <summary>
        /// 未发袋数-sku
        /// </summary>
        public static string UnShippedQty { get { return "UnShippedQty"; } }
        /// <summary>
        /// 出货转拣货
        /// </summary>
        public static string UnShippedQtyToPicked { get { return "UnShippedQtyToPicked"; } }
        /// <summary>
        /// X复板量
        /// </summary>
        public static string XShippedQty { get { return "XShippedQty"; } }
    }
}
