/*
 * Describes one replenishment move as a data contract whose properties are plain pass-throughs to
 * private fields. Source, target, lot, LPN and quantity appear both as FromLoc, ToLoc, Lot, LpnID
 * and Qty and as LocMovedFrom, FinalToLoc, LotMoved, IdMoved and QtyMoved. Nothing in the class
 * keeps the two sets in step, so the code that fills the object decides which values each set
 * holds.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the REPLENISHMENT table: what moves from a reserve location to a pick location.
    /// </summary>
    [DataContract]
    public class ReplenishmentInfo
    {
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
        /// FinalToLoc and ToLoc are independent strings. Setting one never changes the other, so
        /// code that wants them to match has to write both.
        /// </summary>
        private string final_to_loc;
        [DataMember]
        public string FinalToLoc
        {
            get { return final_to_loc; }
            set { this.final_to_loc = value; }
        }

        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        /// <summary>
        /// IdMoved, LocMovedFrom and LotMoved are held apart from LpnID, FromLoc and Lot, and
        /// nothing copies values from one group into the other.
        /// </summary>
        private string id_moved;
        [DataMember]
        public string IdMoved
        {
            get { return id_moved; }
            set { this.id_moved = value; }
        }

        private string loc_moved_from;
        [DataMember]
        public string LocMovedFrom
        {
            get { return loc_moved_from; }
            set { this.loc_moved_from = value; }
        }

        private string lot;
        [DataMember]
        public string Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }

        private string lot_moved;
        [DataMember]
        public string LotMoved
        {
            get { return lot_moved; }
            set { this.lot_moved = value; }
        }

        private string lpn_id;
        [DataMember]
        public string LpnID
        {
            get { return lpn_id; }
            set { this.lpn_id = value; }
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
        /// Priority is text, so sorting by it compares characters, and "10" sorts before "9".
        /// </summary>
        private string priority;
        [DataMember]
        public string Priority
        {
            get { return priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Qty and QtyMoved are decimals while QtyInpickLoc is an int. Copying a fractional Qty
        /// such as 2.5 into QtyInpickLoc needs an explicit cast, and the cast truncates it to 2.
        /// </summary>
        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private int qty_inpick_loc;
        [DataMember]
        public int QtyInpickLoc
        {
            get { return qty_inpick_loc; }
            set { this.qty_inpick_loc = value; }
        }

        /// <summary>
        /// QtyMoved is not derived from Qty. With Qty 10 and QtyMoved 4, both values appear only if
        /// the caller sets both, and any remainder has to be computed outside this class.
        /// </summary>
        private decimal qty_moved;
        [DataMember]
        public decimal QtyMoved
        {
            get { return qty_moved; }
            set { this.qty_moved = value; }
        }

        private string reason;
        [DataMember]
        public string Reason
        {
            get { return reason; }
            set { this.reason = value; }
        }

        /// <summary>
        /// ReplenishmentGroup and ReplenishmentID are plain strings. Nothing here groups rows or
        /// checks that an ID is unique.
        /// </summary>
        private string replenishment_group;
        [DataMember]
        public string ReplenishmentGroup
        {
            get { return replenishment_group; }
            set { this.replenishment_group = value; }
        }

        private string replenishment_id;
        [DataMember]
        public string ReplenishmentID
        {
            get { return replenishment_id; }
            set { this.replenishment_id = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lpn_id;
        [DataMember]
        public string ToLpnID
        {
            get { return to_lpn_id; }
            set { this.to_lpn_id = value; }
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
    }
}
