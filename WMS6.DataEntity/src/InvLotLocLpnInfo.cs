/*
 * Carries one INV_LOT_LOC_LPN record as a data contract of field-backed [DataMember] properties
 * with no logic of their own. The record holds Lot, Loc and LpnID alongside owner, SKU, status,
 * audit and several decimal quantities. An instance can be built empty and filled property by
 * property, or in one call through the positional constructor, which assigns through the same
 * setters. Deserialization fills the same properties without running either constructor.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INV_LOT_LOC_LPN table.
    /// </summary>
    [DataContract]
    public class InvLotLocLpnInfo
    {
        /// <summary>
        /// Every quantity here is decimal and is stored exactly as given. AvailableQty is not
        /// recomputed from Qty, AllocatedQty or the others when they change.
        /// </summary>
        private decimal allocated_qty;
        [DataMember]
        public decimal AllocatedQty
        {
            get { return allocated_qty; }
            set { this.allocated_qty = value; }
        }

        /// <summary>
        /// ArchiveDate, CreatedDate and UpdatedDate are non-nullable. An unassigned one reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime archive_date;
        [DataMember]
        public DateTime ArchiveDate
        {
            get { return archive_date; }
            set { this.archive_date = value; }
        }

        private decimal archive_qty;
        [DataMember]
        public decimal ArchiveQty
        {
            get { return archive_qty; }
            set { this.archive_qty = value; }
        }

        private decimal available_qty;
        [DataMember]
        public decimal AvailableQty
        {
            get { return available_qty; }
            set { this.available_qty = value; }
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

        private decimal expected_qty;
        [DataMember]
        public decimal ExpectedQty
        {
            get { return expected_qty; }
            set { this.expected_qty = value; }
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

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private decimal pending_move_in;
        [DataMember]
        public decimal PendingMoveIn
        {
            get { return pending_move_in; }
            set { this.pending_move_in = value; }
        }

        private decimal picked_qty;
        [DataMember]
        public decimal PickedQty
        {
            get { return picked_qty; }
            set { this.picked_qty = value; }
        }

        private decimal pickinprocess_qty;
        [DataMember]
        public decimal PickinprocessQty
        {
            get { return pickinprocess_qty; }
            set { this.pickinprocess_qty = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        /// <summary>
        /// RowID is 0 until assigned, whether by the positional constructor or by the setter.
        /// </summary>
        private int row_id;
        [DataMember]
        public int RowID
        {
            get { return row_id; }
            set { this.row_id = value; }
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
        /// DataContractSerializer writes a byte[] as one base64 element. A null array stays null
        /// after a round trip.
        /// </summary>
        private byte[] ts;
        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { this.ts = value; }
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

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }

        /// <summary>
        /// Declaring the positional constructor removes the implicit one, so this empty constructor
        /// keeps new InvLotLocLpnInfo() and object initializers compiling. DataContractSerializer
        /// calls no constructor when it rebuilds an instance.
        /// </summary>
        public InvLotLocLpnInfo()
        {
        }

        /// <summary>
        /// Sets the members in the order OutboundMgtBLL passes a row; Status takes the HOLD_STATUS column.
        /// </summary>
        public InvLotLocLpnInfo(int rowID, string whID, string lot, string loc, string lpnID, string ownerID, string skuID, decimal qty, decimal allocatedQty, decimal pickedQty, decimal expectedQty, decimal pickinprocessQty, decimal pendingMoveIn, decimal archiveQty, DateTime archiveDate, string status, byte[] ts, string createdBy, DateTime createdDate, string updatedBy, DateTime updatedDate, decimal availableQty)
        {
            // Arguments bind by position, and ten of them are decimal. Swapping qty and
            // allocatedQty, for instance, still compiles and silently puts each value in the other
            // member. The parameter order starts rowID, whID, lot, loc and differs from the
            // alphabetical property order, so check calls against this signature.
            this.RowID = rowID;
            this.WhID = whID;
            this.Lot = lot;
            this.Loc = loc;
            this.LpnID = lpnID;
            this.OwnerID = ownerID;
            this.SkuID = skuID;
            this.Qty = qty;
            this.AllocatedQty = allocatedQty;
            this.PickedQty = pickedQty;
            this.ExpectedQty = expectedQty;
            this.PickinprocessQty = pickinprocessQty;
            this.PendingMoveIn = pendingMoveIn;
            this.ArchiveQty = archiveQty;
            this.ArchiveDate = archiveDate;
            this.Status = status;
            // The array is stored as passed, not copied. Later changes to the caller's bytes show
            // through Ts, and changes made through Ts show in the caller's array.
            this.Ts = ts;
            this.CreatedBy = createdBy;
            this.CreatedDate = createdDate;
            this.UpdatedBy = updatedBy;
            this.UpdatedDate = updatedDate;
            // availableQty comes last in the signature, after the audit fields. It is taken as
            // supplied, not derived from the other quantities.
            this.AvailableQty = availableQty;
        }
    }
}
