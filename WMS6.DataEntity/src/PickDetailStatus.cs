namespace WMS6.DataEntity
{
    /// <summary>
    /// Pick detail status names, as PICK_DETAIL.STATUS holds them ('New', 'Picked', 'Shipped' in the BLL's SQL).
    /// </summary>
    public class PickDetailStatus
    {
        public static string New
        {
            get { return "New"; }
        }

        public static string Released
        {
            get { return "Released"; }
        }

        public static string Picked
        {
            get { return "Picked"; }
        }

        public static string Shipped
        {
            get { return "Shipped"; }
        }
    }
}
