/*
 * Holds one in-transit detail row as a WCF data contract, recording for a SKU and owner a quantity
 * together with shipped and received quantities and the order and receipt line numbers it relates
 * to. The properties are pass-through wrappers with no arithmetic, so nothing keeps Qty,
 * ShippedQty and ReceivedQty consistent with each other. Line numbers are ints and dates are
 * DateTime, so unset ones read as 0 and DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INTRANSIT_DETAIL table.
    /// </summary>
    [DataContract]
    public class IntransitDetailInfo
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
        /// IntransitID with LineID names the row; for the related lines only line numbers are held,
        /// not order or receipt ids.
        /// </summary>
        private string intransit_id;
        [DataMember]
        public string IntransitID
        {
            get { return intransit_id; }
            set { this.intransit_id = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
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

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private int receipt_line_id;
        [DataMember]
        public int ReceiptLineID
        {
            get { return receipt_line_id; }
            set { this.receipt_line_id = value; }
        }

        private decimal received_qty;
        [DataMember]
        public decimal ReceivedQty
        {
            get { return received_qty; }
            set { this.received_qty = value; }
        }

        /// <summary>
        /// ShippedQty and ReceivedQty are separate stored values; for example Qty 10 with
        /// ShippedQty 10 and ReceivedQty 4 is kept exactly as set, and no remaining amount is
        /// computed.
        /// </summary>
        private decimal shipped_qty;
        [DataMember]
        public decimal ShippedQty
        {
            get { return shipped_qty; }
            set { this.shipped_qty = value; }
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
        /// UomID and PackID are kept as text alongside Qty; nothing here converts quantities
        /// between units.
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

        /// <summary>
        /// UpdatedDate is non-nullable, so a row that was never updated still serializes a date,
        /// DateTime.MinValue unless one is set.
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
