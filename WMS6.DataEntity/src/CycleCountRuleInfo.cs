/*
 * Holds one cycle count rule record as a plain data contract. Callers fill it either through the
 * full constructor or through the property setters one at a time. Every public property carries
 * DataMember, so DataContractSerializer includes all twenty values, while the private backing
 * fields are unmarked and are reached only through the properties. No member checks or converts
 * its value, so any rule on the values must be kept by the code that builds or reads the object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members marked DataMember take part in data contract serialization, so a new property
    /// added without that attribute would be left out of the serialized form without any error.
    /// </summary>
    [DataContract]
    public class CycleCountRuleInfo
    {
        private int rowid;

        [DataMember]
        public int RowID
        {
            get { return rowid; }
            set { rowid = value; }
        }
        private string wh_id;

        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { wh_id = value; }
        }
        private string cc_adj_rule_id;

        [DataMember]
        public string CcAdjRuleID
        {
            get { return cc_adj_rule_id; }
            set { cc_adj_rule_id = value; }
        }
        private string descr;

        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { descr = value; }
        }
        /// <summary>
        /// The positive and negative adjustment settings, QtyGtrZero, IsActive and SystemCreated
        /// are all strings. Any value, including null or empty, is accepted and stored unchanged,
        /// and nothing here limits them to a fixed set of codes.
        /// </summary>
        private string pos_adj_lot;

        [DataMember]
        public string PosAdjLot
        {
            get { return pos_adj_lot; }
            set { pos_adj_lot = value; }
        }
        private string pos_adj_produce_date;

        [DataMember]
        public string PosAdjProduceDate
        {
            get { return pos_adj_produce_date; }
            set { pos_adj_produce_date = value; }
        }
        private string pos_adj_expiry_date;

        [DataMember]
        public string PosAdjExpiryDate
        {
            get { return pos_adj_expiry_date; }
            set { pos_adj_expiry_date = value; }
        }
        private string pos_adj_receipt_date;

        [DataMember]
        public string PosAdjReceiptDate
        {
            get { return pos_adj_receipt_date; }
            set { pos_adj_receipt_date = value; }
        }
        private string qty_gtr_zero;

        [DataMember]
        public string QtyGtrZero
        {
            get { return qty_gtr_zero; }
            set { qty_gtr_zero = value; }
        }
        private string neg_adj_lot;

        [DataMember]
        public string NegAdjLot
        {
            get { return neg_adj_lot; }
            set { neg_adj_lot = value; }
        }
        private string neg_adj_produce_date;

        [DataMember]
        public string NegAdjProduceDate
        {
            get { return neg_adj_produce_date; }
            set { neg_adj_produce_date = value; }
        }
        private string neg_adj_expiry_date;

        [DataMember]
        public string NegAdjExpiryDate
        {
            get { return neg_adj_expiry_date; }
            set { neg_adj_expiry_date = value; }
        }
        private string neg_adj_receipt_date;

        [DataMember]
        public string NegAdjReceiptDate
        {
            get { return neg_adj_receipt_date; }
            set { neg_adj_receipt_date = value; }
        }
        private string is_active;

        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { is_active = value; }
        }
        private string system_created;

        [DataMember]
        public string SystemCreated
        {
            get { return system_created; }
            set { system_created = value; }
        }
        /// <summary>
        /// The getter returns the same array instance the setter stored, so changing its bytes
        /// after reading it also changes this object. A null array is kept as null.
        /// </summary>
        private byte[] ts;

        [DataMember]
        public byte[] Ts
        {
            get { return ts; }
            set { ts = value; }
        }
        private string created_by;

        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { created_by = value; }
        }
        /// <summary>
        /// DateTime is a value type, so CreatedDate and UpdatedDate can never be null. They read as
        /// DateTime.MinValue when the parameterless constructor is used and nothing sets them.
        /// </summary>
        private DateTime created_date;

        [DataMember]
        public DateTime CreatedDate
        {
            get { return created_date; }
            set { created_date = value; }
        }
        private string updated_by;

        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { updated_by = value; }
        }
        private DateTime updated_date;

        [DataMember]
        public DateTime UpdatedDate
        {
            get { return updated_date; }
            set { updated_date = value; }
        }
        /// <summary>
        /// The parameterless constructor leaves every string and the array null, RowID zero and
        /// both dates at DateTime.MinValue. Data contract deserialization does not run
        /// constructors, and fields start zeroed, so members absent from incoming data end up with
        /// these same defaults.
        /// </summary>
        public CycleCountRuleInfo() { }
        public CycleCountRuleInfo(
        int rowid,
        string wh_id,
         string cc_adj_rule_id,
         string descr,
         string pos_adj_lot,
         string pos_adj_produce_date,
         string pos_adj_expiry_date,
         string pos_adj_receipt_date,
         string qty_gtr_zero,
         string neg_adj_lot,
         string neg_adj_produce_date,
         string neg_adj_expiry_date,
         string neg_adj_receipt_date,
         string is_active,
         string system_created,
         byte[] ts,
         string created_by,
        DateTime created_date,
         string updated_by,
        DateTime updated_date)
        {
            // Assigning through the public setters rather than the fields means any logic later
            // added to a setter also runs here. No argument is checked, so null strings, a null
            // array and default dates pass straight through.
            this.RowID = rowid;
            this.WhID = wh_id;
            this.CcAdjRuleID = cc_adj_rule_id;
            this.Descr = descr;
            this.PosAdjLot = pos_adj_lot;
            this.PosAdjProduceDate = pos_adj_produce_date;
            this.PosAdjExpiryDate = pos_adj_expiry_date;
            this.PosAdjReceiptDate = pos_adj_receipt_date;
            this.QtyGtrZero = qty_gtr_zero;
            this.NegAdjLot = neg_adj_lot;
            this.NegAdjProduceDate = neg_adj_produce_date;
            this.NegAdjExpiryDate = neg_adj_expiry_date;
            this.NegAdjReceiptDate = neg_adj_receipt_date;
            this.IsActive = is_active;
            this.SystemCreated = system_created;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
    }
}
