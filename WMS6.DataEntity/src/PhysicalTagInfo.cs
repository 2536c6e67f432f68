/*
 * Holds one count tag: where it was counted (location, LPN, lot), what was counted (owner, SKU,
 * pack, unit), the system, count and recount quantities plus an adjustment, and identifiers for
 * request, tag, group and team. The quantities are decimals that default to 0, so a tag that has
 * not yet been counted or recounted looks the same as one counted as zero. No value is derived
 * inside the class: AdjQty, Status and StatusMsg are stored as supplied rather than computed from
 * the quantities.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the PHYSICAL_TAG table: one count tag with system, count and recount quantities.
    /// </summary>
    [DataContract]
    public class PhysicalTagInfo
    {
        /// <summary>
        /// AdjQty is not computed here: with SysQty 10 and CountQty 8 it stays 0 until a caller
        /// sets it.
        /// </summary>
        private decimal adj_qty;
        [DataMember]
        public decimal AdjQty
        {
            get { return adj_qty; }
            set { this.adj_qty = value; }
        }

        /// <summary>
        /// CountDate is non-nullable and reads DateTime.MinValue until assigned.
        /// </summary>
        private DateTime count_date;
        [DataMember]
        public DateTime CountDate
        {
            get { return count_date; }
            set { this.count_date = value; }
        }

        private decimal count_qty;
        [DataMember]
        public decimal CountQty
        {
            get { return count_qty; }
            set { this.count_qty = value; }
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
        /// GroupNo defaults to 0, and nothing checks it against the tag's other numbers.
        /// </summary>
        private int group_no;
        [DataMember]
        public int GroupNo
        {
            get { return group_no; }
            set { this.group_no = value; }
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

        private string pack_id;
        [DataMember]
        public string PackID
        {
            get { return pack_id; }
            set { this.pack_id = value; }
        }

        /// <summary>
        /// PhysicalRequestID is a plain string, and nothing here checks that it matches the request
        /// whose tag list holds this tag.
        /// </summary>
        private string physical_request_id;
        [DataMember]
        public string PhysicalRequestID
        {
            get { return physical_request_id; }
            set { this.physical_request_id = value; }
        }

        /// <summary>
        /// CountQty and RecountQty are separate fields, so setting a recount leaves the first count
        /// in place and both values are kept side by side.
        /// </summary>
        private decimal recount_qty;
        [DataMember]
        public decimal RecountQty
        {
            get { return recount_qty; }
            set { this.recount_qty = value; }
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
        /// StatusMsg is free text, stored independently of Status.
        /// </summary>
        private string status_msg;
        [DataMember]
        public string StatusMsg
        {
            get { return status_msg; }
            set { this.status_msg = value; }
        }

        /// <summary>
        /// SysQty is stored as given, not read from stock, so it holds whatever the caller
        /// assigned.
        /// </summary>
        private decimal sys_qty;
        [DataMember]
        public decimal SysQty
        {
            get { return sys_qty; }
            set { this.sys_qty = value; }
        }

        /// <summary>
        /// TagNo is an int that defaults to 0 and is not checked for uniqueness within a request.
        /// </summary>
        private int tag_no;
        [DataMember]
        public int TagNo
        {
            get { return tag_no; }
            set { this.tag_no = value; }
        }

        /// <summary>
        /// TeamNo is a string while TagNo and GroupNo are ints, so a team number keeps any leading
        /// zeros.
        /// </summary>
        private string team_no;
        [DataMember]
        public string TeamNo
        {
            get { return team_no; }
            set { this.team_no = value; }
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
