/*
 * Names the sources a stock transaction can come from. Each static read-only property returns a
 * string equal to its own name, so callers store and compare plain strings.
 */
namespace WMS6.DataEntity
{
    public class TransSourceType
    {
        /// <summary>
        /// Receipt sources cover adding a receipt detail, moving it and reversing the receipt.
        /// </summary>
        public static string ReceiptDetailAdd { get { return "ReceiptDetailAdd"; } }
        public static string ReceiptDetaiMove { get { return "ReceiptDetaiMove"; } }
        public static string ReceiptReversal { get { return "ReceiptReversal"; } }

        public static string PutawayMove { get { return "PutawayMove"; } }

        public static string ShipmentReversal { get { return "ShipmentReversal"; } }

        public static string RFMove { get { return "RFMove"; } }

        public static string AdjustmentDetailAdd { get { return "AdjustmentDetailAdd"; } }

        /// <summary>
        /// Picking and PickingUpdate are separate values, so a check for picking transactions must
        /// test both strings.
        /// </summary>
        public static string Picking { get { return "Picking"; } }

        public static string PickingUpdate { get { return "PickingUpdate"; } }

        public static string CycleCountAdd { get { return "CycleCountAdd"; } }

        public static string TaskAdd { get { return "TaskAdd"; } }

        public static string TransferDetailAdd { get { return "TransferDetailAdd"; } }

        public static string TransferDetailUpdate { get { return "TransferDetailUpdate"; } }
        

        /// <summary>
        /// Stock passed between warehouses has one source value for the receiving side and one for
        /// the shipping side.
        /// </summary>
        public static string InterWHReceipt { get { return "InterWHReceipt"; } }
        public static string InterWHShipment { get { return "InterWHShipment"; } }

        public static string ConsoleMove { get { return "ConsoleMove"; } }

    }
}
