/*
 * Represents a bill-of-lading header as a data contract. It holds totals for quantity, weights and
 * cube, two freight amounts, transport references, paid and status markers, ten free user-defined
 * text slots and audit fields. Each property just stores and returns its private field. Each one
 * is marked [DataMember], so all of them travel when the object is serialized. Nothing here sums
 * detail lines into Qty or the weights; those totals are whatever the caller assigns.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the BOL table.
    /// </summary>
    [DataContract]
    public class BolInfo
    {
        private string bol_id;
        [DataMember]
        public string BolID
        {
            get { return bol_id; }
            set { this.bol_id = value; }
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
        /// Cube is float while the weights and freight amounts are decimal. A value such as 0.1 is
        /// therefore stored only approximately in Cube, and sums of it may drift slightly, whereas
        /// the decimal members keep such values exact.
        /// </summary>
        private float cube;
        [DataMember]
        public float Cube
        {
            get { return cube; }
            set { this.cube = value; }
        }

        private string driver_id;
        [DataMember]
        public string DriverID
        {
            get { return driver_id; }
            set { this.driver_id = value; }
        }

        /// <summary>
        /// FreightDealer and FreightSelf are two separate decimal amounts that both start at 0. The
        /// class neither adds them together nor checks either against the other.
        /// </summary>
        private decimal freight_dealer;
        [DataMember]
        public decimal FreightDealer
        {
            get { return freight_dealer; }
            set { this.freight_dealer = value; }
        }

        private decimal freight_self;
        [DataMember]
        public decimal FreightSelf
        {
            get { return freight_self; }
            set { this.freight_self = value; }
        }

        private decimal gross_weight;
        [DataMember]
        public decimal GrossWeight
        {
            get { return gross_weight; }
            set { this.gross_weight = value; }
        }

        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        /// <summary>
        /// NetWeight is set independently of GrossWeight; no relation between the two is checked
        /// here.
        /// </summary>
        private decimal net_weight;
        [DataMember]
        public decimal NetWeight
        {
            get { return net_weight; }
            set { this.net_weight = value; }
        }

        /// <summary>
        /// Paid is a string, not a bool or an amount, so its meaning depends entirely on the text
        /// callers agree to store.
        /// </summary>
        private string paid;
        [DataMember]
        public string Paid
        {
            get { return paid; }
            set { this.paid = value; }
        }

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

        private string status;
        [DataMember]
        public string Status
        {
            get { return status; }
            set { this.status = value; }
        }

        private string transport_equipment_id;
        [DataMember]
        public string TransportEquipmentID
        {
            get { return transport_equipment_id; }
            set { this.transport_equipment_id = value; }
        }

        /// <summary>
        /// The Udf1 to Udf10 slots are plain strings with no fixed meaning in this class. With no
        /// explicit Order on [DataMember], DataContractSerializer writes members in ordinal
        /// alphabetical order. Udf10 is therefore emitted right after Udf1 and before Udf2,
        /// matching the order they are declared in.
        /// </summary>
        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf10;
        [DataMember]
        public string Udf10
        {
            get { return udf10; }
            set { this.udf10 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string udf5;
        [DataMember]
        public string Udf5
        {
            get { return udf5; }
            set { this.udf5 = value; }
        }

        private string udf6;
        [DataMember]
        public string Udf6
        {
            get { return udf6; }
            set { this.udf6 = value; }
        }

        private string udf7;
        [DataMember]
        public string Udf7
        {
            get { return udf7; }
            set { this.udf7 = value; }
        }

        private string udf8;
        [DataMember]
        public string Udf8
        {
            get { return udf8; }
            set { this.udf8 = value; }
        }

        private string udf9;
        [DataMember]
        public string Udf9
        {
            get { return udf9; }
            set { this.udf9 = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// UpdatedDate reads DateTime.MinValue whenever it was never assigned.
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
