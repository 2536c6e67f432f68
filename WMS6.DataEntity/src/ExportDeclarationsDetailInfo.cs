/*
 * Carries one line of an export declaration: SKU and item data, declared quantities and weights,
 * pricing, a link back to the order line it came from, ten Udf strings and audit fields. Every
 * property stores and returns its private field unchanged, so the class does no arithmetic between
 * quantities, weights and prices. Ts is the only array member, and it is shared by reference
 * rather than copied.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the EXPORT_DECLARATIONS_DETAIL table.
    /// </summary>
    [DataContract]
    public class ExportDeclarationsDetailInfo
    {
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
        }

        private string case_id;
        [DataMember]
        public string CaseID
        {
            get { return case_id; }
            set { this.case_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// Cube, GrossWgt and NetWgt are independent decimals; this class does not relate NetWgt to
        /// GrossWgt in any way.
        /// </summary>
        private decimal cube;
        [DataMember]
        public decimal Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private string declarations_id;
        [DataMember]
        public string DeclarationsID
        {
            get { return declarations_id; }
            set { this.declarations_id = value; }
        }

        /// <summary>
        /// DifferencesQty is stored, not derived: with Qty 10 and ShippedQty 8 it still holds
        /// whatever was assigned, and reads 2 only if the writer computed it.
        /// </summary>
        private decimal differences_qty;
        [DataMember]
        public decimal DifferencesQty
        {
            get { return differences_qty; }
            set { this.differences_qty = value; }
        }

        /// <summary>
        /// ExtendedPrice is likewise not recomputed from UnitPrice and Qty; a line with UnitPrice
        /// 2.5 and Qty 4 reads 10 only if the caller set it to 10.
        /// </summary>
        private decimal extended_price;
        [DataMember]
        public decimal ExtendedPrice
        {
            get { return extended_price; }
            set { this.extended_price = value; }
        }

        private decimal gross_wgt;
        [DataMember]
        public decimal GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        private string item_no_descr;
        [DataMember]
        public string ItemNoDescr
        {
            get { return item_no_descr; }
            set { this.item_no_descr = value; }
        }

        private string item_no_id;
        [DataMember]
        public string ItemNoID
        {
            get { return item_no_id; }
            set { this.item_no_id = value; }
        }

        /// <summary>
        /// LineID and OrderLineID are separate integers, the first going with DeclarationsID and
        /// the second with OrderID; both default to 0 when unassigned.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private decimal net_wgt;
        [DataMember]
        public decimal NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private int order_line_id;
        [DataMember]
        public int OrderLineID
        {
            get { return order_line_id; }
            set { this.order_line_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        /// <summary>
        /// Qty and ShippedQty are both decimals defaulting to 0, and nothing here compares one
        /// against the other.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        private decimal shipped_qty;
        [DataMember]
        public decimal ShippedQty
        {
            get { return shipped_qty; }
            set { this.shipped_qty = value; }
        }

        /// <summary>
        /// SkuDescr and ItemNoDescr are plain strings stored on the line itself; nothing here reads
        /// them from, or writes them to, another record.
        /// </summary>
        private string sku_descr;
        [DataMember]
        public string SkuDescr
        {
            get { return sku_descr; }
            set { this.sku_descr = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        /// <summary>
        /// The getter returns the same array instance the setter received, so a caller that changes
        /// its elements changes this entity's value too; copy the array first if an independent
        /// value is needed. It is null until assigned.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
        }

        /// <summary>
        /// As in the other entities, the Udf members are written in ordinal name order (Udf1,
        /// Udf10, Udf2, and on to Udf9), regardless of the order in which they are declared.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        /// <summary>
        /// UnitPrice defaults to 0, so a line without a price reads as free rather than unpriced.
        /// </summary>
        private decimal unit_price;
        [DataMember]
        public decimal UnitPrice
        {
            get { return unit_price; }
            set { this.unit_price = value; }
        }

        private string uom_id;
        [DataMember]
        public string UomID
        {
            get { return uom_id; }
            set { this.uom_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// UpdatedDate holds only what the caller assigns; changing Qty or Status does not update
        /// it.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
