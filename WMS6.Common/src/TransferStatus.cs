namespace WMS6.Common
{
    /// <summary>
    /// Status of a transfer and an owner transfer.
    /// </summary>
    public class TransferStatus
    {
        public static string New { get { return "New"; } }
        public static string PartAllocated { get { return "PartAllocated"; } }
        public static string Allocated { get { return "Allocated"; } }
        public static string PartConfirmed { get { return "PartConfirmed"; } }
        public static string Confirmed { get { return "Confirmed"; } }
    }
}
