namespace WMS6.DataEntity
{
    /// <summary>
    /// Owner transfer status names, for the transfer header and its lines.
    /// </summary>
    public class OwnerTransferStatus
    {
        public static string New
        {
            get { return "New"; }
        }

        public static string PartAllocated
        {
            get { return "PartAllocated"; }
        }

        public static string Allocated
        {
            get { return "Allocated"; }
        }

        public static string PartConfirmed
        {
            get { return "PartConfirmed"; }
        }

        public static string Confirmed
        {
            get { return "Confirmed"; }
        }
    }
}
