/*
 * Represents one LOAD_DETAIL row as a data contract; each public property reads and writes one
 * private field with no logic in between. LoadHeaderInfo holds a list of these in LoadDetailInfos,
 * but nothing in this class refers back to the header, so LoadID is the only shared key and it is
 * not checked against the header's own LoadID.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the LOAD_DETAIL table.
    /// </summary>
    [DataContract]
    public class LoadDetailInfo
    {
        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// ExternalShipmentID, FlowOrderID and OrderID are three separate strings; no property
        /// derives one from another.
        /// </summary>
        private string external_shipment_id;
        [DataMember]
        public string ExternalShipmentID
        {
            get { return external_shipment_id; }
            set { this.external_shipment_id = value; }
        }

        private string flow_order_id;
        [DataMember]
        public string FlowOrderID
        {
            get { return flow_order_id; }
            set { this.flow_order_id = value; }
        }

        /// <summary>
        /// LineID is an int that starts at 0; this class does not enforce that LoadID plus LineID
        /// is unique.
        /// </summary>
        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string load_id;
        [DataMember]
        public string LoadID
        {
            get { return load_id; }
            set { this.load_id = value; }
        }

        private string oh_type;
        [DataMember]
        public string OhType
        {
            get { return oh_type; }
            set { this.oh_type = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        /// <summary>
        /// TotalCost and TotalValue are independent decimals; neither is computed from the other or
        /// from any line data in this class, so whoever fills the object sets both.
        /// </summary>
        private decimal total_cost;
        [DataMember]
        public decimal TotalCost
        {
            get { return total_cost; }
            set { this.total_cost = value; }
        }

        private decimal total_value;
        [DataMember]
        public decimal TotalValue
        {
            get { return total_value; }
            set { this.total_value = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
