/*
 * Models one purchase order line as a data contract. It holds order, line, SKU and owner
 * identifiers, the ordered, adjusted, received and rejected quantities, QC settings, totals and
 * ten user-defined text fields. Every [DataMember] property is an unchecked wrapper over a private
 * field, so no quantity, total or flag is computed or validated here. Members are declared in
 * ordinal name order, which puts Udf10 between Udf1 and Udf2. That is the same order
 * DataContractSerializer uses for members without an Order value.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the PURCHASE_ORDER_DETAIL table.
    /// </summary>
    [DataContract]
    public class PurchaseOrderDetailInfo
    {
        /// <summary>
        /// The quantities are decimal and start at 0. Nothing here keeps ReceivedQty or RejectedQty
        /// within OrderedQty or AdjustedQty, so a line with OrderedQty 100 and ReceivedQty 120 is
        /// stored as given.
        /// </summary>
        private decimal adjusted_qty;
        [DataMember]
        public decimal AdjustedQty
        {
            get { return adjusted_qty; }
            set { this.adjusted_qty = value; }
        }

        /// <summary>
        /// AltSkuID is held next to SkuID with no link between them, and the class does not resolve
        /// one to the other.
        /// </summary>
        private string alt_sku_id;
        [DataMember]
        public string AltSkuID
        {
            get { return alt_sku_id; }
            set { this.alt_sku_id = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate default to DateTime.MinValue when never set or when a
        /// message omits them. No setter here refreshes UpdatedDate, so code that changes the line
        /// must set it itself.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// ExternalPoID and ExternalLineID are strings kept apart from PoID and the int LineID.
        /// Nothing keeps PoID equal to the PoID of the PurchaseOrderInfo whose list holds this
        /// line.
        /// </summary>
        private string external_line_id;
        [DataMember]
        public string ExternalLineID
        {
            get { return external_line_id; }
            set { this.external_line_id = value; }
        }

        private string external_po_id;
        [DataMember]
        public string ExternalPoID
        {
            get { return external_po_id; }
            set { this.external_po_id = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private decimal ordered_qty;
        [DataMember]
        public decimal OrderedQty
        {
            get { return ordered_qty; }
            set { this.ordered_qty = value; }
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

        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        /// <summary>
        /// QcAutoAdjust and QcRequired are strings rather than bools, so any text is accepted;
        /// readers must compare against the exact values writers use.
        /// </summary>
        private string qc_auto_adjust;
        [DataMember]
        public string QcAutoAdjust
        {
            get { return qc_auto_adjust; }
            set { this.qc_auto_adjust = value; }
        }

        private string qc_required;
        [DataMember]
        public string QcRequired
        {
            get { return qc_required; }
            set { this.qc_required = value; }
        }

        private decimal received_qty;
        [DataMember]
        public decimal ReceivedQty
        {
            get { return received_qty; }
            set { this.received_qty = value; }
        }

        private decimal rejected_qty;
        [DataMember]
        public decimal RejectedQty
        {
            get { return rejected_qty; }
            set { this.rejected_qty = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
        }

        /// <summary>
        /// SkuDesc is stored as given and is not looked up from SkuID.
        /// </summary>
        private string sku_desc;
        [DataMember]
        public string SkuDesc
        {
            get { return sku_desc; }
            set { this.sku_desc = value; }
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
        /// The totals and UnitPrice are double, while the quantities are decimal. C# has no
        /// implicit conversion between the two, so code computing, for example, OrderedQty times
        /// UnitPrice must cast, as in (double)OrderedQty * UnitPrice. A decimal-to-double cast can
        /// also drop digits beyond double's precision.
        /// </summary>
        private double total_cube;
        [DataMember]
        public double TotalCube
        {
            get { return total_cube; }
            set { this.total_cube = value; }
        }

        private double total_gross_weight;
        [DataMember]
        public double TotalGrossWeight
        {
            get { return total_gross_weight; }
            set { this.total_gross_weight = value; }
        }

        private double total_net_weight;
        [DataMember]
        public double TotalNetWeight
        {
            get { return total_net_weight; }
            set { this.total_net_weight = value; }
        }

        private double total_price;
        [DataMember]
        public double TotalPrice
        {
            get { return total_price; }
            set { this.total_price = value; }
        }

        /// <summary>
        /// Udf1 to Udf10 are free-form strings whose meaning and length this class does not set.
        /// Their serialized names are the property names, so renaming one changes the contract.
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

        private double unit_price;
        [DataMember]
        public double UnitPrice
        {
            get { return unit_price; }
            set { this.unit_price = value; }
        }

        /// <summary>
        /// UomID is a plain string alongside the decimal quantities, and nothing here converts
        /// quantities between units.
        /// </summary>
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

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }
    }
}
