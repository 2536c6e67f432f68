/*
 * Carries one delivery line's proof-of-delivery figures as a data contract. DataContractSerializer
 * reads and writes each [DataMember] property under its own name, and never serializes the private
 * backing fields themselves. Every property is a plain get/set over its field with no checks, so
 * the object holds exactly what the caller or the serializer put there. Members are declared in
 * ordinal name order, which is the order the serializer uses for members that have no Order value.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the POD_DETAIL table: accepted, rejected, lost and broken quantities of a delivery line.
    /// </summary>
    [DataContract]
    public class PodDetailInfo
    {
        /// <summary>
        /// The quantities here are decimal and start at 0 on a new object. Nothing in the class
        /// ties AcceptedQty, RejectedQty, LoseQty, BreakageQty and PkgBreakageQty to Qty, so a line
        /// with Qty 10 and AcceptedQty 12 is stored as given.
        /// </summary>
        private decimal accepted_qty;
        [DataMember]
        public decimal AcceptedQty
        {
            get { return accepted_qty; }
            set { this.accepted_qty = value; }
        }

        /// <summary>
        /// BolLineID and LineID are int and default to 0, while DeliveryLineID is a string. Code
        /// matching these to each other has to convert one side.
        /// </summary>
        private int bol_line_id;
        [DataMember]
        public int BolLineID
        {
            get { return bol_line_id; }
            set { this.bol_line_id = value; }
        }

        private decimal breakage_qty;
        [DataMember]
        public decimal BreakageQty
        {
            get { return breakage_qty; }
            set { this.breakage_qty = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// DateTime is not nullable, so a date that was never set reads as DateTime.MinValue. The
        /// same holds for a date left out of an incoming message, because the serializer leaves
        /// absent members at their default.
        /// </summary>
        private DateTime created_date;
        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { this.created_date = value; }
        }

        private string delivery_id;
        [DataMember]
        public string DeliveryID
        {
            get { return delivery_id; }
            set { this.delivery_id = value; }
        }

        private string delivery_line_id;
        [DataMember]
        public string DeliveryLineID
        {
            get { return delivery_line_id; }
            set { this.delivery_line_id = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private decimal lose_qty;
        [DataMember]
        public decimal LoseQty
        {
            get { return lose_qty; }
            set { this.lose_qty = value; }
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

        private decimal pkg_breakage_qty;
        [DataMember]
        public decimal PkgBreakageQty
        {
            get { return pkg_breakage_qty; }
            set { this.pkg_breakage_qty = value; }
        }

        /// <summary>
        /// Nothing keeps this PodID equal to the PodID of the PodInfo whose PodDetailInfos list
        /// holds the line, so callers must set both.
        /// </summary>
        private string pod_id;
        [DataMember]
        public string PodID
        {
            get { return pod_id; }
            set { this.pod_id = value; }
        }

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private decimal rejected_qty;
        [DataMember]
        public decimal RejectedQty
        {
            get { return rejected_qty; }
            set { this.rejected_qty = value; }
        }

        private string sku_id;
        [DataMember]
        public string SkuID
        {
            get { return sku_id; }
            set { this.sku_id = value; }
        }

        /// <summary>
        /// Status is free text; the class limits neither its values nor its length.
        /// </summary>
        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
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
