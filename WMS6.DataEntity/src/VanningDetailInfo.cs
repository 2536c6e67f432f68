/*
 * Describes one line of a vanning record as a data contract. It ties a VanningID and line number
 * to container and seal fields, to order, external order and pick detail references, and to stock
 * keys for owner, SKU, lot, location, LPN, pack and unit. Quantities, amount, size, weight and
 * volume are decimals. The class stores them as given: it does not compute Volume from the
 * dimensions or TotalQty from Qty. Every member is a get/set property marked DataMember and is
 * serialized under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of a vanning (container loading) record.
    /// </summary>
    [DataContract]
    public class VanningDetailInfo
    {
        /// <summary>
        /// Decimal members default to 0, not null. A line that omits Amount, Height, Length, Qty,
        /// TotalQty, Volume, Weight or Width therefore cannot be told apart from one that states 0.
        /// </summary>
        private decimal amount;
        [DataMember]
        public decimal Amount
        {
            get { return amount; }
            set { this.amount = value; }
        }

        private string bar_code;
        [DataMember]
        public string BarCode
        {
            get { return bar_code; }
            set { this.bar_code = value; }
        }

        /// <summary>
        /// ContainerID, ContainerNo, ContainerType and ParentContainerID are independent strings.
        /// The class does not check that a parent exists or that the number matches the identifier.
        /// </summary>
        private string container_id;
        [DataMember]
        public string ContainerID
        {
            get { return container_id; }
            set { this.container_id = value; }
        }

        private string container_no;
        [DataMember]
        public string ContainerNo
        {
            get { return container_no; }
            set { this.container_no = value; }
        }

        private string container_type;
        [DataMember]
        public string ContainerType
        {
            get { return container_type; }
            set { this.container_type = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// Non-nullable audit dates, like UpdatedDate; unset ones serialize as DateTime.MinValue.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        /// <summary>
        /// ExternOrderID and ExternLineID sit beside OrderID and OrderLineID with no link between
        /// the pairs; each is stored as given.
        /// </summary>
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
        /// No relation between the size members and Volume is kept. Setting Length 2, Width 3 and
        /// Height 4 leaves Volume at whatever it was, not 24.
        /// </summary>
        private decimal height;
        [DataMember]
        public decimal Height
        {
            get { return height; }
            set { this.height = value; }
        }

        /// <summary>
        /// IsActive and Status are text passed through unchanged; which values are valid is decided
        /// by the code that uses this line.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private decimal length;
        [DataMember]
        public decimal Length
        {
            get { return length; }
            set { this.length = value; }
        }

        private string loc;
        [DataMember]
        public string Loc
        {
            get { return loc; }
            set { this.loc = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
        }

        /// <summary>
        /// MultiFlag is a string whose values are set and read by other code; it passes through
        /// unchanged.
        /// </summary>
        private string multi_flag;
        [DataMember]
        public string MultiFlag
        {
            get { return multi_flag; }
            set { this.multi_flag = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private string order_line_id;
        [DataMember]
        public string OrderLineID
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

        private string parent_container_id;
        [DataMember]
        public string ParentContainerID
        {
            get { return parent_container_id; }
            set { this.parent_container_id = value; }
        }

        /// <summary>
        /// PickDetailID is a plain string reference; nothing here checks it against the order or
        /// order line on the same object.
        /// </summary>
        private string pick_detail_id;
        [DataMember]
        public string PickDetailID
        {
            get { return pick_detail_id; }
            set { this.pick_detail_id = value; }
        }

        /// <summary>
        /// Qty and TotalQty are set separately. With Qty 5 and TotalQty 20 on a line, nothing here
        /// sums or compares them.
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

        /// <summary>
        /// SealNo sits on each line rather than on a container record, so lines for the same
        /// container can carry different seal numbers without error.
        /// </summary>
        private string seal_no;
        [DataMember]
        public string SealNo
        {
            get { return seal_no; }
            set { this.seal_no = value; }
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

        private decimal total_qty;
        [DataMember]
        public decimal TotalQty
        {
            get { return total_qty; }
            set { this.total_qty = value; }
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

        private DateTime updated_date;
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { this.updated_date = value; }
        }

        /// <summary>
        /// An int, so an unset line number is 0. The wire name is the property name as it stands,
        /// so clients must use it exactly.
        /// </summary>
        private int vannind_line_id;
        [DataMember]
        public int VannindLineID
        {
            get { return vannind_line_id; }
            set { this.vannind_line_id = value; }
        }

        private string vanning_id;
        [DataMember]
        public string VanningID
        {
            get { return vanning_id; }
            set { this.vanning_id = value; }
        }

        private decimal volume;
        [DataMember]
        public decimal Volume
        {
            get { return volume; }
            set { this.volume = value; }
        }

        private decimal weight;
        [DataMember]
        public decimal Weight
        {
            get { return weight; }
            set { this.weight = value; }
        }

        private decimal width;
        [DataMember]
        public decimal Width
        {
            get { return width; }
            set { this.width = value; }
        }
    }
}
