/*
 * Describes one sales order line as a data contract whose properties each store and return a
 * private field with no checks. Quantities are decimals, while prices, taxes, cube and weight are
 * doubles, and the class computes nothing from them: open, shipped and extended values are
 * whatever the caller sets. Members are serialized under their property names, so renaming a
 * property changes the contract that other clients see.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a sales order.
    /// </summary>
    [DataContract]
    public class SalesOrderDetailInfo
    {
        /// <summary>
        /// ActualShipDate is a non-nullable DateTime, so a line that has not shipped can only read
        /// as DateTime.MinValue or as some value the caller chose.
        /// </summary>
        private DateTime actual_ship_date;
        [DataMember]
        public DateTime ActualShipDate
        {
            get { return actual_ship_date; }
            set { this.actual_ship_date = value; }
        }

        /// <summary>
        /// OriginalQty, AdjustedQty, OpenQty and ShippedQty are stored independently. With
        /// OriginalQty 10 and ShippedQty 4, OpenQty still reads whatever was last assigned to it,
        /// which is 0 on a new object.
        /// </summary>
        private decimal adjusted_qty;
        [DataMember]
        public decimal AdjustedQty
        {
            get { return adjusted_qty; }
            set { this.adjusted_qty = value; }
        }

        /// <summary>
        /// AltSkuID and SkuID are independent strings, and neither is checked against the other.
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

        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// ExtendedPrice is a double that is never computed from UnitPrice. After UnitPrice 2.5 and
        /// OpenQty 4 are set on a new object, it still reads 0, not 10. Multiplying UnitPrice by a
        /// decimal quantity needs an explicit cast, because C# has no implicit conversion between
        /// double and decimal.
        /// </summary>
        private double extended_price;
        [DataMember]
        public double ExtendedPrice
        {
            get { return extended_price; }
            set { this.extended_price = value; }
        }

        private string extern_line_id;
        [DataMember]
        public string ExternLineID
        {
            get { return extern_line_id; }
            set { this.extern_line_id = value; }
        }

        private string extern_order_id;
        [DataMember]
        public string ExternOrderID
        {
            get { return extern_order_id; }
            set { this.extern_order_id = value; }
        }

        /// <summary>
        /// IsSubstitute and OkToSubstitute are ints, not bools, so any integer is accepted, and
        /// this class gives no meaning to particular values.
        /// </summary>
        private int is_substitute;
        [DataMember]
        public int IsSubstitute
        {
            get { return is_substitute; }
            set { this.is_substitute = value; }
        }

        /// <summary>
        /// LineID defaults to 0. Nothing here numbers lines or checks them against other lines with
        /// the same OrderID.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private int ok_to_substitute;
        [DataMember]
        public int OkToSubstitute
        {
            get { return ok_to_substitute; }
            set { this.ok_to_substitute = value; }
        }

        private decimal open_qty;
        [DataMember]
        public decimal OpenQty
        {
            get { return open_qty; }
            set { this.open_qty = value; }
        }

        /// <summary>
        /// OrderID is set on each line and is not tied to the header that lists it; SalesOrderInfo
        /// does not copy its own OrderID into its lines.
        /// </summary>
        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private decimal original_qty;
        [DataMember]
        public decimal OriginalQty
        {
            get { return original_qty; }
            set { this.original_qty = value; }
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
        /// ProductCube and ProductWeight are doubles with no range check.
        /// </summary>
        private double product_cube;
        [DataMember]
        public double ProductCube
        {
            get { return product_cube; }
            set { this.product_cube = value; }
        }

        private double product_weight;
        [DataMember]
        public double ProductWeight
        {
            get { return product_weight; }
            set { this.product_weight = value; }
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

        /// <summary>
        /// Status and StatusD are two independent strings, and setting Status never updates
        /// StatusD.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string status_d;
        [DataMember]
        public string StatusD
        {
            get { return status_d; }
            set { this.status_d = value; }
        }

        /// <summary>
        /// Tax01 and Tax02 are doubles like UnitPrice, and they are not added into ExtendedPrice.
        /// </summary>
        private double tax01;
        [DataMember]
        public double Tax01
        {
            get { return tax01; }
            set { this.tax01 = value; }
        }

        private double tax02;
        [DataMember]
        public double Tax02
        {
            get { return tax02; }
            set { this.tax02 = value; }
        }

        /// <summary>
        /// Udf1 to Udf10 are free strings. With no Order on [DataMember], DataContractSerializer
        /// writes members in name order, so Udf10 is written between Udf1 and Udf2, just as it
        /// appears in this source.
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
        /// UomDescr is stored beside UomID and is not looked up from it, so the two can disagree;
        /// SkuDescr and SkuID behave the same way.
        /// </summary>
        private string uom_descr;
        [DataMember]
        public string UomDescr
        {
            get { return uom_descr; }
            set { this.uom_descr = value; }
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
        /// UpdatedDate, like the other dates here, is non-nullable and reads DateTime.MinValue when
        /// it was never set.
        /// </summary>
        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// WhID is a plain string stored on each line, independent of the WhID on the order header.
        /// </summary>
        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
