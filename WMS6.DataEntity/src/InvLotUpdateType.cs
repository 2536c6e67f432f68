/*
 * Defines string keys for kinds of InvLot update, each a static read-only property whose value is
 * exactly its own name.
 */
namespace WMS6.DataEntity
{
    /// <summary>
    /// The class has only static getters without setters, so callers can read these keys but can
    /// never reassign them.
    /// </summary>
    public class InvLotUpdateType
    {
        public static string Qty { get { return "Qty"; } }
        public static string Status { get { return "Status"; } }
        public static string PreAllocatedQtyWgt { get { return "PreAllocatedQtyWgt"; } }
        public static string AllocatedQtyWgt { get { return "AllocatedQtyWgt"; } }
        public static string RevertAllocatedQty { get { return "RevertAllocatedQty"; } }
        public static string PickedQtyWgt { get { return "PickedQtyWgt"; } }
        public static string ShippedQty { get { return "ShippedQty"; } }
        public static string OnHoldQty { get { return "OnHoldQty"; } }
        public static string ArchiveQty { get { return "ArchiveQty"; } }
        /// <summary>
        /// This key and AllocatedQtyWgt share a prefix but differ as whole strings, so only an
        /// exact comparison tells them apart.
        /// </summary>
        public static string AllocatedQtyWgtOnly { get { return "AllocatedQtyWgtOnly"; } }
        public static string PickedQtyOnly { get { return "PickedQtyOnly"; } }
        public static string UnShippedQty { get { return "UnShippedQty"; } }
        public static string UnShippedQtyToPicked { get { return "UnShippedQtyToPicked"; } }
        public static string XShippedQty { get { return "XShippedQty"; } }
    }
}
