/*
 * Holds one INV_PALLET record as a data contract of field-backed [DataMember] properties. It
 * carries case and pallet counts, their billing counterparts, and DocID, DocType, LineID, OwnerID
 * and SkuID, with ExecDate and Remark. Nothing is computed or validated, and every value is stored
 * as set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the INV_PALLET table.
    /// </summary>
    [DataContract]
    public class InvPalletInfo
    {
        /// <summary>
        /// The counts are decimal, so fractional values such as 0.5 are kept. Nothing here rounds
        /// them or relates BillingCase to Case, or BillingPallet to Pallet.
        /// </summary>
        private decimal billing_case;
        [DataMember]
        public decimal BillingCase
        {
            get { return billing_case; }
            set { this.billing_case = value; }
        }

        private decimal billing_pallet;
        [DataMember]
        public decimal BillingPallet
        {
            get { return billing_pallet; }
            set { this.billing_pallet = value; }
        }

        /// <summary>
        /// The field is named _case because case is a C# keyword. The property can still be called
        /// Case because keywords are case-sensitive, and Case is also the serialized element name.
        /// </summary>
        private decimal _case;
        [DataMember]
        public decimal Case
        {
            get { return _case; }
            set { this._case = value; }
        }

        private string created_by;
        [DataMember]
        public string CreatedBy
        {
            get { return created_by; }
            set { this.created_by = value; }
        }

        private string doc_id;
        [DataMember]
        public string DocID
        {
            get { return doc_id; }
            set { this.doc_id = value; }
        }

        private string doc_type;
        [DataMember]
        public string DocType
        {
            get { return doc_type; }
            set { this.doc_type = value; }
        }

        /// <summary>
        /// ExecDate is non-nullable, so an unset execution date reads as DateTime.MinValue.
        /// </summary>
        private DateTime exec_date;
        [DataMember]
        public DateTime ExecDate
        {
            get { return exec_date; }
            set { this.exec_date = value; }
        }

        private int line_id;
        [DataMember]
        public int LineID
        {
            get { return line_id; }
            set { this.line_id = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private decimal pallet;
        [DataMember]
        public decimal Pallet
        {
            get { return pallet; }
            set { this.pallet = value; }
        }

        private string remark;
        [DataMember]
        public string Remark
        {
            get { return remark; }
            set { this.remark = value; }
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
