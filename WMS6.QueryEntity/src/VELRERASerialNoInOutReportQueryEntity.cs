/*
 * Holds ten string filter values for a query. Each value sits in a private field behind a property
 * with a plain getter and setter. The class derives from BaseQuery and is a data contract, so a
 * DataContractSerializer reads and writes its DataMember properties. Nothing here checks, trims or
 * converts a value, and any property left unset stays null.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Only members marked DataMember are serialized. The backing fields have no attribute, so
    /// renaming a property changes the serialized name, while renaming a field does not.
    /// </summary>
    [DataContract]
    public class VELRERASerialNoInOutReportQueryEntity : BaseQuery
    {
        private string _OWNER_ID;
        [DataMember]
        public string OWNER_ID
        {
            set { this._OWNER_ID = value; }
            get { return this._OWNER_ID; }
        }

        private string _SKU_ID;
        [DataMember]
        public string SKU_ID
        {
            set { this._SKU_ID = value; }
            get { return this._SKU_ID; }
        }

        private string _EXTERNAL_RECEIPT_ID;
        [DataMember]
        public string EXTERNAL_RECEIPT_ID
        {
            set { this._EXTERNAL_RECEIPT_ID = value; }
            get { return this._EXTERNAL_RECEIPT_ID; }
        }

        private string _VENDOR_ID;
        [DataMember]
        public string VENDOR_ID
        {
            set { this._VENDOR_ID = value; }
            get { return this._VENDOR_ID; }
        }

        /// <summary>
        /// Kept as a string, so its format is whatever the caller sends. Nothing compares it with
        /// END_RECEIPT_DATE, so a begin later than the end passes through unchanged.
        /// </summary>
        private string _BEGIN_RECEIPT_DATE;
        [DataMember]
        public string BEGIN_RECEIPT_DATE
        {
            set { this._BEGIN_RECEIPT_DATE = value; }
            get { return this._BEGIN_RECEIPT_DATE; }
        }

        private string _END_RECEIPT_DATE;
        [DataMember]
        public string END_RECEIPT_DATE
        {
            set { this._END_RECEIPT_DATE = value; }
            get { return this._END_RECEIPT_DATE; }
        }

        private string _EXTERNAL_ORDER_ID;
        [DataMember]
        public string EXTERNAL_ORDER_ID
        {
            set { this._EXTERNAL_ORDER_ID = value; }
            get { return this._EXTERNAL_ORDER_ID; }
        }

        private string _CUST_ID;
        [DataMember]
        public string CUST_ID
        {
            set { this._CUST_ID = value; }
            get { return this._CUST_ID; }
        }

        /// <summary>
        /// Like the receipt range, this is an unparsed string with no check that it comes before
        /// END_SHIP_DATE.
        /// </summary>
        private string _BEGIN_SHIP_DATE;
        [DataMember]
        public string BEGIN_SHIP_DATE
        {
            set { this._BEGIN_SHIP_DATE = value; }
            get { return this._BEGIN_SHIP_DATE; }
        }

        private string _END_SHIP_DATE;
        [DataMember]
        public string END_SHIP_DATE
        {
            set { this._END_SHIP_DATE = value; }
            get { return this._END_SHIP_DATE; }
        }
    }
}
