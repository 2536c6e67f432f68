using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// This is one order line. It repeats WhID, OrderID and OwnerID from the parent order, and
    /// nothing in this type keeps them equal to the parent's.
    /// </summary>
    [DataContract]
    public class AccessorialChargesOrderDetailInfo
    {
        /// <summary>
        /// RowID
        /// </summary>
        [DataMember]
        public Int32 RowID { get; set; }
        
        /// <summary>
        /// Wh
        /// </summary>
        [DataMember]
        public String WhID { get; set; }
        
        /// <summary>
        /// Order ID
        /// </summary>
        [DataMember]
        public String OrderID { get; set; }
        
        /// <summary>
        /// Order Line ID
        /// </summary>
        [DataMember]
        public Int32 OrderLineID { get; set; }
        
        /// <summary>
        /// Owner ID
        /// </summary>
        [DataMember]
        public String OwnerID { get; set; }
        
        /// <summary>
        /// SKU ID
        /// </summary>
        [DataMember]
        public String SkuID { get; set; }
        
        /// <summary>
        /// Sku Descr
        /// </summary>
        [DataMember]
        public String SkuDescr { get; set; }
        
        /// <summary>
        /// ALT SKUID
        /// </summary>
        [DataMember]
        public String AltSkuID { get; set; }
        
        /// <summary>
        /// Lot
        /// </summary>
        [DataMember]
        public String Lot { get; set; }
        
        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public String Status { get; set; }
        
        /// <summary>
        /// UOM ID
        /// </summary>
        [DataMember]
        public String UomID { get; set; }
        
        /// <summary>
        /// Pack ID
        /// </summary>
        [DataMember]
        public String PackID { get; set; }
        
        /// <summary>
        /// Qty
        /// </summary>
        [DataMember]
        public Decimal Qty { get; set; }

        /// <summary>
        /// 空構造
        /// </summary>
        public AccessorialChargesOrderDetailInfo()
        { }

        /// <summary>
        /// There are thirteen positional arguments. order_line_id sits between the string IDs, and
        /// the strings are easy to swap without a compile error.
        /// </summary>
        public AccessorialChargesOrderDetailInfo(Int32 rowid, String wh_id, String order_id, Int32 order_line_id, 
            String owner_id, String sku_id, String sku_descr, 
            String alt_skuid, String lot, String status, 
            String uom_id, String pack_id, Decimal qty)
        {
            RowID = rowid;
            WhID = wh_id;
            OrderID = order_id;
            OrderLineID = order_line_id;
            OwnerID = owner_id;
            SkuID = sku_id;
            SkuDescr = sku_descr;
            AltSkuID = alt_skuid;
            Lot = lot;
            Status = status;
            UomID = uom_id;
            PackID = pack_id;
            // Qty is a decimal, so fractional quantities such as 2.5 are held exactly. No check
            // rejects zero or negative values.
            Qty = qty;
        }
    }
}
