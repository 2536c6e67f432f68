/*
 * Holds one receipt validation record as a data contract, and each [DataMember] property stores
 * and returns its private field unchanged. Flags are kept as strings and the overage as a decimal,
 * so any meaning given to them belongs to the code that reads this object.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A row of the RECEIPT_VALIDATION table.
    /// </summary>
    [DataContract]
    public class ReceiptValidationInfo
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

        private string descr;
        [DataMember]
        public string Descr
        {
            get { return descr; }
            set { this.descr = value; }
        }

        /// <summary>
        /// IsActive, IsQtyValidation and ReceiptWithoutLpn are strings, not bools, so this class
        /// accepts any text, including null, and maps nothing to true or false.
        /// </summary>
        private string is_active;
        [DataMember]
        public string IsActive
        {
            get { return is_active; }
            set { this.is_active = value; }
        }

        private string is_qty_validation;
        [DataMember]
        public string IsQtyValidation
        {
            get { return is_qty_validation; }
            set { this.is_qty_validation = value; }
        }

        /// <summary>
        /// Stored as a decimal with no range check, so a negative or very large percent passes
        /// through unchanged.
        /// </summary>
        private decimal overage_percent;
        [DataMember]
        public decimal OveragePercent
        {
            get { return overage_percent; }
            set { this.overage_percent = value; }
        }

        private string receipt_validation_id;
        [DataMember]
        public string ReceiptValidationID
        {
            get { return receipt_validation_id; }
            set { this.receipt_validation_id = value; }
        }

        private string receipt_without_lpn;
        [DataMember]
        public string ReceiptWithoutLpn
        {
            get { return receipt_without_lpn; }
            set { this.receipt_without_lpn = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        /// <summary>
        /// CreatedDate and UpdatedDate are non-nullable, so an object that was never given them
        /// reads DateTime.MinValue.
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
