/*
 * Holds one row of a stock minimum and maximum report, together with the paging counts of the
 * result set, as a data contract. Only the properties carry DataMember, so DataContractSerializer
 * reads and writes them under their uppercase names rather than the field names. The full
 * constructor fills the ten row values and leaves the three paging strings null, so a caller must
 * set those separately.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 库存上下限报表實體
    /// </summary>
    [DataContract]
    public class SafeInventoryRptInfo
    {
        /// <summary>
        /// Private backing fields for the properties below; the fields themselves are not marked
        /// for serialization.
        /// </summary>
        private string ownerId;
        private string skuId;
        private string descr;
        private string descr2;
        /// <summary>
        /// Kept as free text rather than a number, so no threshold comparison is done in this
        /// class.
        /// </summary>
        private string reorderPoint;
        /// <summary>
        /// Quantities are float, which stores whole numbers exactly only up to 16,777,216; larger
        /// counts round to nearby representable values.
        /// </summary>
        private float minQty;
        private float maxQty;
        private float qty;
        private float preallocatedQty;
        /// <summary>
        /// Stored exactly as given: nothing here computes it from QTY and PREALLOCATED_QTY or
        /// checks it against MIN_QTY and MAX_QTY.
        /// </summary>
        private float availableQty;
        /// <summary>
        /// Page and count values are strings, so any arithmetic on them needs parsing by the
        /// caller.
        /// </summary>
        private string currentPage;
        private string totalPagesCount;
        private string totalRecordsCount;

        /// <summary>
        /// 貨主代號
        /// </summary>
        [DataMember]
        public string OWNER_ID { get => ownerId; set => ownerId = value; }
        /// <summary>
        /// 商品代號
        /// </summary>
        [DataMember]
        public string SKU_ID { get => skuId; set => skuId = value; }
        /// <summary>
        /// 商品名稱
        /// </summary>
        [DataMember]
        public string DESCR { get => descr; set => descr = value; }
        /// <summary>
        /// 商品規格
        /// </summary>
        [DataMember]
        public string DESCR2 { get => descr2; set => descr2 = value; }
        /// <summary>
        /// 警示訊息
        /// </summary>
        [DataMember]
        public string REORDER_POINT { get => reorderPoint; set => reorderPoint = value; }
        /// <summary>
        /// 最低庫存數量
        /// </summary>
        [DataMember]
        public float MIN_QTY { get => minQty; set => minQty = value; }
        /// <summary>
        /// 最高庫存數量
        /// </summary>
        [DataMember]
        public float MAX_QTY { get => maxQty; set => maxQty = value; }
        /// <summary>
        /// 實際庫存數量
        /// </summary>
        [DataMember]
        public float QTY { get => qty; set => qty = value; }
        /// <summary>
        /// 預分配庫存數量
        /// </summary>
        [DataMember]
        public float PREALLOCATED_QTY { get => preallocatedQty; set => preallocatedQty = value; }
        /// <summary>
        /// 可用庫存數量
        /// </summary>
        [DataMember]
        public float AVAILABLE_QTY { get => availableQty; set => availableQty = value; }
        /// <summary>
        /// 當前頁次
        /// </summary>
        [DataMember]
        public string CURRENTPAGE { get => currentPage; set => currentPage = value; }
        /// <summary>
        /// 總頁數
        /// </summary>
        [DataMember]
        public string TOTALPAGESCOUNT { get => totalPagesCount; set => totalPagesCount = value; }
        /// <summary>
        /// 總記錄數
        /// </summary>
        [DataMember]
        public string TOTALRECORDSCOUNT { get => totalRecordsCount; set => totalRecordsCount = value; }

        /// <summary>
        /// Leaves every string null and every quantity at 0 until the setters are called.
        /// </summary>
        public SafeInventoryRptInfo()
        {

        }
        /// <param name="owner_id">貨主代號</param>
        /// <param name="sku_id">商品代號</param>
        /// <param name="descr">商品名稱</param>
        /// <param name="descr2">商品規格</param>
        /// <param name="reorder_point">警示訊息</param>
        /// <param name="min_qty">最低庫存數量</param>
        /// <param name="max_qty">最高庫存數量</param>
        /// <param name="qty">實際庫存數量</param>
        /// <param name="preallocated_qty">預分配庫存數量</param>
        /// <param name="available_qty">可用庫存數量</param>
        public SafeInventoryRptInfo(string owner_id, string sku_id, string descr, string descr2, string reorder_point, float min_qty, float max_qty, float qty, float preallocated_qty, float available_qty)
        {
            // Assigns through the properties, so any logic later added to a setter also runs here.
            this.OWNER_ID = owner_id;
            this.SKU_ID = sku_id;
            this.DESCR = descr;
            this.DESCR2 = descr2;
            this.REORDER_POINT = reorder_point;
            this.MIN_QTY = min_qty;
            this.MAX_QTY = max_qty;
            this.QTY = qty;
            this.PREALLOCATED_QTY = preallocated_qty;
            this.AVAILABLE_QTY = available_qty;
        }
    }
}
