/*
 * Describes one transfer line as paired From and To values for owner, SKU, lot, location, LPN,
 * pack, unit and quantity, plus audit stamps, a status string and a nested ReceiptLotInfo, all
 * exposed as data members for serialization. Each property stores and returns its backing field,
 * so no rule links a From value to its To counterpart; if matching SKUs or equal quantities are
 * required, the code that fills the object has to check them. Unset strings stay null, decimals 0
 * and dates DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of an owner transfer (TRANSFER_DETAIL): what moves from one owner, SKU and lot to another.
    /// </summary>
    [DataContract]
    public class OwnerTransferDetailInfo
    {
        /// <summary>
        /// CreatedBy, CreatedDate, UpdatedBy and UpdatedDate are plain stored values; nothing here
        /// stamps them on create or change.
        /// </summary>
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

        private string from_loc;
        [DataMember]
        public string FromLoc
        {
            get { return from_loc; }
            set { this.from_loc = value; }
        }

        private string from_lot;
        [DataMember]
        public string FromLot
        {
            get { return from_lot; }
            set { this.from_lot = value; }
        }

        private string from_lpn_id;
        [DataMember]
        public string FromLpnID
        {
            get { return from_lpn_id; }
            set { this.from_lpn_id = value; }
        }

        private string from_owner_id;
        [DataMember]
        public string FromOwnerID
        {
            get { return from_owner_id; }
            set { this.from_owner_id = value; }
        }

        private string from_pack_id;
        [DataMember]
        public string FromPackID
        {
            get { return from_pack_id; }
            set { this.from_pack_id = value; }
        }

        /// <summary>
        /// FromQty and ToQty are kept in separate fields, so the two can differ: FromQty 10 and
        /// ToQty 8 are both stored exactly as given.
        /// </summary>
        private decimal from_qty;
        [DataMember]
        public decimal FromQty
        {
            get { return from_qty; }
            set { this.from_qty = value; }
        }

        /// <summary>
        /// FromSkuDescr and ToSkuDescr are stored text rather than values looked up from the SKU
        /// IDs, so they can drift from the current SKU description.
        /// </summary>
        private string from_sku_descr;
        [DataMember]
        public string FromSkuDescr
        {
            get { return from_sku_descr; }
            set { this.from_sku_descr = value; }
        }

        private string from_sku_id;
        [DataMember]
        public string FromSkuID
        {
            get { return from_sku_id; }
            set { this.from_sku_id = value; }
        }

        private string from_uom_id;
        [DataMember]
        public string FromUomID
        {
            get { return from_uom_id; }
            set { this.from_uom_id = value; }
        }

        /// <summary>
        /// LineID defaults to 0 and is not checked for uniqueness among the lines of a transfer.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        /// <summary>
        /// Status is an unvalidated string; the names in OwnerTransferStatus are not enforced here,
        /// so a misspelled status is stored and serialized as it stands.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string to_loc;
        [DataMember]
        public string ToLoc
        {
            get { return to_loc; }
            set { this.to_loc = value; }
        }

        private string to_lot;
        [DataMember]
        public string ToLot
        {
            get { return to_lot; }
            set { this.to_lot = value; }
        }

        private string to_lpn_id;
        [DataMember]
        public string ToLpnID
        {
            get { return to_lpn_id; }
            set { this.to_lpn_id = value; }
        }

        private string to_owner_id;
        [DataMember]
        public string ToOwnerID
        {
            get { return to_owner_id; }
            set { this.to_owner_id = value; }
        }

        private string to_pack_id;
        [DataMember]
        public string ToPackID
        {
            get { return to_pack_id; }
            set { this.to_pack_id = value; }
        }

        private decimal to_qty;
        [DataMember]
        public decimal ToQty
        {
            get { return to_qty; }
            set { this.to_qty = value; }
        }

        private string to_sku_descr;
        [DataMember]
        public string ToSkuDescr
        {
            get { return to_sku_descr; }
            set { this.to_sku_descr = value; }
        }

        private string to_sku_id;
        [DataMember]
        public string ToSkuID
        {
            get { return to_sku_id; }
            set { this.to_sku_id = value; }
        }

        private string to_uom_id;
        [DataMember]
        public string ToUomID
        {
            get { return to_uom_id; }
            set { this.to_uom_id = value; }
        }

        /// <summary>
        /// TransferDate is a non-nullable DateTime, so a line with no date set serializes as
        /// DateTime.MinValue rather than being left out.
        /// </summary>
        private DateTime transfer_date;
        [DataMember]
        public DateTime TransferDate
        {
            get { return transfer_date; }
            set { this.transfer_date = value; }
        }

        /// <summary>
        /// TransferID is held on each line as well as on OwnerTransferInfo, and nothing keeps the
        /// two copies in step.
        /// </summary>
        private string transfer_id;
        [DataMember]
        public string TransferID
        {
            get { return transfer_id; }
            set { this.transfer_id = value; }
        }

        /// <summary>
        /// TransferLotInfo is serialized as a nested data member, so ReceiptLotInfo has to be
        /// serializable by the same data contract serializer.
        /// </summary>
        private ReceiptLotInfo transfer_lot_info;
        [DataMember]
        public ReceiptLotInfo TransferLotInfo
        {
            get { return transfer_lot_info; }
            set { this.transfer_lot_info = value; }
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
        /// WhID is the line's own copy and is not tied to the header's WhID.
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
