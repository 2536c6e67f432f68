namespace WMS6.Common
{
    /// <summary>
    /// Column names of the receipt detail table.
    /// </summary>
    public class ReceiptDetailTable
    {
        public static string TASK_DETAIL_ID { get { return "TASK_DETAIL_ID"; } }
    }
}
