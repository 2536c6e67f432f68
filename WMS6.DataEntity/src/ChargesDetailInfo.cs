/*
 * Carries one charge line as a DataContract, pairing a charge amount with the order line, owner,
 * SKU, warehouse and rate unit it belongs to. Every property simply reads or writes its private
 * backing field, and DataContractSerializer works through the DataMember properties. The class has
 * no constructor and no checks, so callers set every value themselves.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CHARGES_DETAIL table.
    /// </summary>
    [DataContract]
    public class ChargesDetailInfo
    {
        /// <summary>
        /// ChargeAmount and Qty are decimal, so they keep exact decimal fractions and read as 0
        /// when not set; nothing in the class ties ChargeAmount to Qty or RateUnit.
        /// </summary>
        private decimal charge_amount;
        [DataMember]
        public decimal ChargeAmount
        {
            get { return charge_amount; }
            set { this.charge_amount = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        /// <summary>
        /// ExecuteDate reads as DateTime.MinValue if never assigned. This class has no created or
        /// updated date, only the CreatedBy and UpdatedBy strings.
        /// </summary>
        private DateTime execute_date;
        [DataMember]
        public DateTime ExecuteDate
        {
            get { return execute_date; }
            set { this.execute_date = value; }
        }

        private string is_checked;
        [DataMember]
        public string IsChecked
        {
            get { return is_checked; }
            set { this.is_checked = value; }
        }

        private string order_id;
        [DataMember]
        public string OrderID
        {
            get { return order_id; }
            set { this.order_id = value; }
        }

        /// <summary>
        /// OrderLineID and RowID are int and default to 0, so this class alone cannot tell an unset
        /// value from a stored 0.
        /// </summary>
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

        private decimal qty;
        [DataMember]
        public decimal Qty
        {
            get { return qty; }
            set { this.qty = value; }
        }

        private string rate_unit;
        [DataMember]
        public string RateUnit
        {
            get { return rate_unit; }
            set { this.rate_unit = value; }
        }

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

        private string source_type;
        [DataMember]
        public string SourceType
        {
            get { return source_type; }
            set { this.source_type = value; }
        }

        private string type;
        [DataMember]
        public string Type
        {
            get { return type; }
            set { this.type = value; }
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
