/*
 * Describes one put-away task line: the task detail and the receipt and receipt line it comes
 * from, owner, SKU and description, lot, LPN, and quantity with pack and unit of measure. It also
 * holds the source location and LPN, the suggested location, two status values, a final location
 * and the last updater. Each value sits in a private field behind a property marked [DataMember],
 * so the class travels as a WCF data contract and holds no behaviour. Only
 * System.Runtime.Serialization is imported, which is enough because no member uses a type such as
 * DateTime from System.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    ///上架作业实体
    /// </summary>
    [DataContract]
    public class PutawayDetailInfo
    {
        /// <summary>
        /// Leaves every string null and Qty at zero.
        /// </summary>
        public PutawayDetailInfo() { }

        /// <summary>
        /// Takes 17 values positionally. All but qty are strings, so a swapped pair such as fromLoc
        /// and suggestLoc still compiles. UpdatedBy is not a parameter and stays null until it is
        /// set.
        /// </summary>
        public PutawayDetailInfo(
            string taskDetailID, string receiptID,
            string receiptLineID, string ownerID,
            string skuID,
            string skuDescr, string lotID,
            string lpnID, decimal qty,
            string packID, string uomID,
            string fromLoc, string fromLpnID,
            string suggestLoc, string status, string status_d,string finalToLoc)
        {
            // Assigns through the properties, so any setter logic also applies to
            // constructor-built lines.
            this.TaskDetailID = taskDetailID; this.ReceiptID = receiptID;
            this.ReceiptLineID = receiptLineID; this.OwnerID = ownerID;
            this.SkuID = skuID;
            this.SkuDescr = skuDescr; this.LotID = lotID;
            this.LpnID = lpnID; this.Qty = qty;
            this.PackID = packID; this.UomID = uomID;
            this.FromLoc = fromLoc; this.FromLpnID = fromLpnID;
            // The parameter finalToLoc lands in FinalLoc, while status and status_d go to two
            // separate properties. StatusD is not derived from Status here, so whatever relation
            // the two should have is up to the caller.
            this.SuggestLoc = suggestLoc; this.Status = status; this.StatusD =status_d; this.FinalLoc=finalToLoc;
        }

        #region 字段声明
        private string task_detail_id;     
        private string receipt_id;    
        private string receipt_line_id;   
        private string owner_id;       
        private string sku_id;     
        private string sku_descr;        
        private string lot_id;   
        private string lpn_id;    
        /// <summary>
        /// Quantity is a decimal starting at zero, so fractional amounts in the given unit of
        /// measure are kept exactly rather than rounded as binary floating point would.
        /// </summary>
        private decimal qty = decimal.Zero;           
        private string pack_id;        
        private string uom_id;                   
        private string from_loc;       
        private string from_lpn_id;    
        private string suggest_loc;   
        private string status;         
        private string status_d;
        private string final_loc;        
        /// <summary>
        /// Has no constructor parameter, so it is filled only by its setter or by deserialization.
        /// </summary>
        private string updated_by;     
        #endregion

        #region 属性声明
        /// <summary>
        /// 作业明细ID
        /// </summary>
        [DataMember]
        public string TaskDetailID{ get { return task_detail_id; } set { this.task_detail_id = value; } }
        /// <summary>
        /// 收货单ID
        /// </summary>
        [DataMember]
        public string ReceiptID{ get { return receipt_id; } set { this.receipt_id = value; } }
        /// <summary>
        /// 收货单明细ID
        /// </summary>
        [DataMember]
        public string ReceiptLineID{ get { return receipt_line_id; } set { this.receipt_line_id = value; } }
        /// <summary>
        /// 货主
        /// </summary>
        [DataMember]
        public string OwnerID{ get { return owner_id; } set { this.owner_id = value; } }
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember]
        public string SkuID{ get { return sku_id; } set { this.sku_id = value; } }
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string SkuDescr{ get { return sku_descr; } set { this.sku_descr = value; } }
        /// <summary>
        /// 批次ID
        /// </summary>
        [DataMember]
        public string LotID{ get { return lot_id; } set { this.lot_id = value; } }
        /// <summary>
        /// 箱号
        /// </summary>
        [DataMember]
        public string LpnID{ get { return lpn_id; } set { this.lpn_id = value; } }
        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public decimal Qty { get { return qty; } set { this.qty = value; } }
        /// <summary>
        /// 包装ID
        /// </summary>
        [DataMember]
        public string PackID{ get { return pack_id; } set { this.pack_id = value; } }
        /// <summary>
        /// 包装单位ID
        /// </summary>
        [DataMember]
        public string UomID{ get { return uom_id; } set { this.uom_id = value; } }
        /// <summary>
        /// 来源库位
        /// </summary>
        [DataMember]
        public string FromLoc{ get { return from_loc; } set { this.from_loc = value; } }
        /// <summary>
        /// 来源箱号
        /// </summary>
        [DataMember]
        public string FromLpnID{ get { return from_lpn_id; } set { this.from_lpn_id = value; } }
        /// <summary>
        /// 建议库位
        /// </summary>
        [DataMember]
        public string SuggestLoc{ get { return suggest_loc; } set { this.suggest_loc = value; } }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public string Status{ get { return status; } set { this.status = value; } }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public string StatusD { get { return status_d; } set { this.status_d = value; } }
        /// <summary>
        /// 计划存放
        /// </summary>
        [DataMember]
        public string FinalLoc { get { return final_loc; } set { this.final_loc = value; } }
        /// <summary>
        /// 最后修改者
        /// </summary>
        [DataMember]
        public string UpdatedBy{ get { return updated_by; } set { this.updated_by = value; } }
        #endregion
    }
}
