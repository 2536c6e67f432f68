namespace WMS6.Common
{
    /// <summary>
    /// One inventory row that a physical count request covers.
    /// </summary>
    public class PhysicalCountInventory
    {
        public string OwnerID { get; set; }
        public string SkuID { get; set; }
        public string Lot { get; set; }
        public string Loc { get; set; }
        public string LpnID { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// The pack of the inventory (PACK_ID), spelled as the callers spell it.
        /// </summary>
        public string PakcID { get; set; }
        public string UomID { get; set; }
    }
}
