namespace WMS6.DataEntity
{
    /// <summary>
    /// Plain data holder that pairs one receipt line with an owner, item, lot, location, pallet and
    /// quantity; it runs no validation or lookups of its own.
    /// </summary>
    public class GenPutawayLocInfo
    {
        private string _ReceiptID;
        private string _ReceiptLineID;
        private string _OwnerID;
        private string _SkuID;
        private string _Lot;
        private string _Loc;
        private string _Lpn;
        /// <summary>
        /// Being a decimal, this defaults to zero rather than null when never assigned.
        /// </summary>
        private decimal _Qty;

        /// <summary>
        /// 收货单
        /// </summary>
        public string ReceiptID { get => _ReceiptID; set => _ReceiptID = value; }
        /// <summary>
        /// 收货明细
        /// </summary>
        public string ReceiptLineID { get => _ReceiptLineID; set => _ReceiptLineID = value; }
        /// <summary>
        /// 货主
        /// </summary>
        public string OwnerID { get => _OwnerID; set => _OwnerID = value; }
        /// <summary>
        /// 物料
        /// </summary>
        public string SkuID { get => _SkuID; set => _SkuID = value; }
        /// <summary>
        /// 批次
        /// </summary>
        public string Lot { get => _Lot; set => _Lot = value; }
        /// <summary>
        /// 库位
        /// </summary>
        public string Loc { get => _Loc; set => _Loc = value; }
        /// <summary>
        /// 托盘
        /// </summary>
        public string Lpn { get => _Lpn; set => _Lpn = value; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Qty { get => _Qty; set => _Qty = value; }

        /// <summary>
        /// Leaves every string null and Qty at zero, so callers filling properties one by one must
        /// set each value they rely on.
        /// </summary>
        public GenPutawayLocInfo() { }
        /// <summary>
        /// Stores arguments as given with no null, empty or range checks, so zero or negative
        /// quantities are kept; the seven string parameters are positional and easily swapped.
        /// </summary>
        public GenPutawayLocInfo(string receiptID, string receiptLineID, string ownerID, string skuID
            , string lot, string loc, string lpn, decimal qty)
        {
            ReceiptID = receiptID;
            ReceiptLineID = receiptLineID;
            OwnerID = ownerID;
            SkuID = skuID;
            Lot = lot;
            Loc = loc;
            Lpn = lpn;
            Qty = qty;
        }
    }
}
