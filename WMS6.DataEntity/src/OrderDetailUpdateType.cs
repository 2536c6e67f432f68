/*
 * Provides the update kinds for an order detail as static read-only strings, each equal to its
 * property name, so the text that picks an update is spelled once and needs no instance.
 */
namespace WMS6.DataEntity
{
    public class OrderDetailUpdateType
    {
        public static string Status
        {
            get { return "Status"; }
        }
        public static string PreAllocatedQty
        {
            get { return "PreAllocatedQty"; }
        }
        public static string AllocatedQtyOnly
        {
            // AllocatedQtyOnly and AllocatedQty return different strings, so each picks a separate
            // update kind.
            get { return "AllocatedQtyOnly"; }
        }
        public static string AllocatedQty
        {
            get { return "AllocatedQty"; }
        }
        public static string RevertAllocatedQty
        {
            get { return "RevertAllocatedQty"; }
        }

        public static string PickedQty
        {
            get { return "PickedQty"; }
        }
     

        public static string ShippedQty
        {
            get { return "ShippedQty"; }
        }

        public static string UnShippedQty
        {
            get { return "UnShippedQty"; }
        }

        /// <summary>
        /// Returns a value distinct from UnShippedQty, so the two stay separate choices.
        /// </summary>
        public static string UnShippedQtyToPicked
        {
            get { return "UnShippedQtyToPicked"; }
        }
    }
}
