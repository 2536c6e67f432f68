/*
 * Describes one inventory hold as a WCF data contract: who placed it and when, its reason code and
 * type, the owner, SKU, lot, location and LpnID values that identify the held stock, and release
 * data. The properties only store values, so placing or releasing a hold changes nothing else
 * here. IsHold is a string, not a boolean, so its meaning depends on the text stored.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INV_HOLD table.
    /// </summary>
    [DataContract]
    public class InvHoldInfo
    {
        private string hold_by;
        [DataMember]
        public string HoldBy
        {
            get { return hold_by; }
            set { this.hold_by = value; }
        }

        private DateTime hold_date;
        [DataMember]
        public DateTime HoldDate
        {
            get { return hold_date; }
            set { this.hold_date = value; }
        }

        private string hold_reason_code;
        [DataMember]
        public string HoldReasonCode
        {
            get { return hold_reason_code; }
            set { this.hold_reason_code = value; }
        }

        private string hold_type;
        [DataMember]
        public string HoldType
        {
            get { return hold_type; }
            set { this.hold_type = value; }
        }

        private string inv_hold_id;
        [DataMember]
        public string InvHoldID
        {
            get { return inv_hold_id; }
            set { this.inv_hold_id = value; }
        }

        /// <summary>
        /// IsHold is independent of ReleasedBy and ReleasedDate; setting release data does not
        /// clear it, and clearing it does not set them.
        /// </summary>
        private string is_hold;
        [DataMember]
        public string IsHold
        {
            get { return is_hold; }
            set { this.is_hold = value; }
        }

        /// <summary>
        /// Loc, Lot, LpnID, SkuID and OwnerID are all nullable text; nothing here requires any of
        /// them, so a hold may name any combination.
        /// </summary>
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

        private string released_by;
        [DataMember]
        public string ReleasedBy
        {
            get { return released_by; }
            set { this.released_by = value; }
        }

        /// <summary>
        /// ReleasedDate is a non-nullable DateTime, so a hold with no release still carries
        /// DateTime.MinValue here unless a caller assigns a date.
        /// </summary>
        private DateTime released_date;
        [DataMember]
        public DateTime ReleasedDate
        {
            get { return released_date; }
            set { this.released_date = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }
    }
}
