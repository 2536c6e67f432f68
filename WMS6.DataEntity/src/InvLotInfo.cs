/*
 * Holds one INV_LOT record as a WCF data contract. Each value sits in a private field that is
 * reached only through a get/set property marked [DataMember], and nothing is checked, defaulted
 * or derived. Quantities are decimal, while weights, Cube and the other units are double.
 * UnitPrice is float, and ShelfQty and ValidDay are int. Moving a value between these numeric
 * kinds therefore needs an explicit cast.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INV_LOT table.
    /// </summary>
    [DataContract]
    public class InvLotInfo
    {
        /// <summary>
        /// No [DataMember] here sets a Name, so DataContractSerializer writes each property under
        /// its own property name. Renaming a property such as AllocatedGrossWgt changes the
        /// serialized element, and clients built against the old contract then stop seeing that
        /// value.
        /// </summary>
        private double allocated_gross_wgt;
        /// <summary>
        /// No member sets an Order, so the serializer emits members alphabetically by name. The
        /// declarations here already follow that order, so reordering them in source changes
        /// nothing on the wire.
        /// </summary>
        [DataMember]
        public double AllocatedGrossWgt
        {
            get { return allocated_gross_wgt; }
            set { this.allocated_gross_wgt = value; }
        }

        private double allocated_net_wgt;
        [DataMember]
        public double AllocatedNetWgt
        {
            get { return allocated_net_wgt; }
            set { this.allocated_net_wgt = value; }
        }

        /// <summary>
        /// decimal keeps base-10 values exact: 0.1m + 0.2m is exactly 0.3m, while the same sum in
        /// the double weight fields above gives 0.30000000000000004.
        /// </summary>
        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        /// <summary>
        /// An archive date that was never set stays default(DateTime), which is DateTime.MinValue.
        /// The property itself cannot tell an unset date from a set one.
        /// </summary>
        private DateTime archive_date;
        [DataMember]
        public DateTime ArchiveDate
        {
            get { return archive_date; }
            set { this.archive_date = value; }
        }

        private decimal case_cnt;
        [DataMember]
        public decimal CaseCnt
        {
            get { return case_cnt; }
            set { this.case_cnt = value; }
        }

        /// <summary>
        /// String members start as null, and the setters store null or empty text unchanged.
        /// </summary>
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private double cube;
        [DataMember]
        public double Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private double gross_wgt;
        [DataMember]
        public double GrossWgt
        {
            get { return gross_wgt; }
            set { this.gross_wgt = value; }
        }

        private decimal inner_pack;
        [DataMember]
        public decimal InnerPack
        {
            get { return inner_pack; }
            set { this.inner_pack = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private double net_wgt;
        [DataMember]
        public double NetWgt
        {
            get { return net_wgt; }
            set { this.net_wgt = value; }
        }

        private decimal onhold_qty;
        [DataMember]
        public decimal OnholdQty
        {
            get { return onhold_qty; }
            set { this.onhold_qty = value; }
        }

        private double other_unit1;
        [DataMember]
        public double OtherUnit1
        {
            get { return other_unit1; }
            set { this.other_unit1 = value; }
        }

        private double other_unit2;
        [DataMember]
        public double OtherUnit2
        {
            get { return other_unit2; }
            set { this.other_unit2 = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        private double picked_gross_wgt;
        [DataMember]
        public double PickedGrossWgt
        {
            get { return picked_gross_wgt; }
            set { this.picked_gross_wgt = value; }
        }

        private double picked_net_wgt;
        [DataMember]
        public double PickedNetWgt
        {
            get { return picked_net_wgt; }
            set { this.picked_net_wgt = value; }
        }

        private decimal picked_qty;
        [DataMember]
        public decimal PickedQty
        {
            get { return picked_qty; }
            set { this.picked_qty = value; }
        }

        private double preallocated_gross_wgt;
        [DataMember]
        public double PreallocatedGrossWgt
        {
            get { return preallocated_gross_wgt; }
            set { this.preallocated_gross_wgt = value; }
        }

        private double preallocated_net_wgt;
        [DataMember]
        public double PreallocatedNetWgt
        {
            get { return preallocated_net_wgt; }
            set { this.preallocated_net_wgt = value; }
        }

        private decimal preallocated_qty;
        [DataMember]
        public decimal PreallocatedQty
        {
            get { return preallocated_qty; }
            set { this.preallocated_qty = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// ShelfQty is int, unlike the decimal quantities, so it holds whole numbers only.
        /// Assigning a decimal such as 2.5m needs an explicit cast, which truncates toward zero to
        /// 2.
        /// </summary>
        private int shelf_qty;
        [DataMember]
        public int ShelfQty
        {
            get { return shelf_qty; }
            set { this.shelf_qty = value; }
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
        /// float keeps about seven significant digits. For example, 12345.678 is stored as
        /// 12345.677734375. Mixing it with decimal quantities needs an explicit cast.
        /// </summary>
        private float unit_price;
        [DataMember]
        public float UnitPrice
        {
            get { return unit_price; }
            set { this.unit_price = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// ValidDay is an int with default 0, and nothing here limits its range or sign.
        /// </summary>
        private int valid_day;
        [DataMember]
        public int ValidDay
        {
            get { return valid_day; }
            set { this.valid_day = value; }
        }
    }
}
