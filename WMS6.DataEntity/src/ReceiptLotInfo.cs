/*
 * Carries the lot attributes of one received line as a serializable data contract. The
 * fifteen-argument constructor fills every private field in one call, and each public property
 * reads or writes one of those fields with no checks or conversion. Only the properties carry
 * [DataMember], so DataContractSerializer writes them under their property names, and renaming a
 * property changes the serialized contract.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// The lot attributes of a received line: ten attributes, produce, expiry and receipt dates, external lot and vendor.
    /// </summary>
    [DataContract]
    public class ReceiptLotInfo
    {
        /// <summary>
        /// Declaring the fifteen-argument constructor removes the implicit parameterless one, so
        /// this empty constructor is what keeps new ReceiptLotInfo() and object initializers
        /// compiling. Fields stay at their defaults: strings are null and dates are
        /// DateTime.MinValue.
        /// </summary>
        public ReceiptLotInfo()
        {
        }

        /// <summary>
        /// Takes the ten lot attributes, then the produce, expiry and receipt dates, the external lot and the vendor.
        /// </summary>
        public ReceiptLotInfo(string lotAttr01, string lotAttr02, string lotAttr03, string lotAttr04, string lotAttr05, string lotAttr06, string lotAttr07, string lotAttr08, string lotAttr09, string lotAttr10, DateTime produceDate, DateTime expiryDate, DateTime receiptDate, string externalLot, string vendorID)
        {
            // Copies each argument straight into its field with no trimming or null check, so a
            // null lotAttr01 stays null in LotAttr01. The first ten parameters are all strings, so
            // swapping two of them still compiles and stores the values under the wrong attribute.
            this.lot_attr01 = lotAttr01;
            this.lot_attr02 = lotAttr02;
            this.lot_attr03 = lotAttr03;
            this.lot_attr04 = lotAttr04;
            this.lot_attr05 = lotAttr05;
            this.lot_attr06 = lotAttr06;
            this.lot_attr07 = lotAttr07;
            this.lot_attr08 = lotAttr08;
            this.lot_attr09 = lotAttr09;
            this.lot_attr10 = lotAttr10;
            // The three dates are non-nullable DateTime values, so a caller with no date must
            // still pass one. Passing default(DateTime) stores DateTime.MinValue, and that is how
            // an absent date reads back.
            this.produce_date = produceDate;
            this.expiry_date = expiryDate;
            this.receipt_date = receiptDate;
            // externalLot and vendorID are both strings, so passing them in the wrong order
            // compiles and stores each under the other's name.
            this.external_lot = externalLot;
            this.vendor_id = vendorID;
        }

        /// <summary>
        /// The properties are plain pass-throughs, so the order in which they are set has no effect
        /// on the result, and nothing checks that ExpiryDate falls after ProduceDate.
        /// </summary>
        private DateTime expiry_date;
        [DataMember]
        public DateTime ExpiryDate
        {
            get { return expiry_date; }
            set { this.expiry_date = value; }
        }

        private string external_lot;
        [DataMember]
        public string ExternalLot
        {
            get { return external_lot; }
            set { this.external_lot = value; }
        }

        private string lot_attr01;
        [DataMember]
        public string LotAttr01
        {
            get { return lot_attr01; }
            set { this.lot_attr01 = value; }
        }

        private string lot_attr02;
        [DataMember]
        public string LotAttr02
        {
            get { return lot_attr02; }
            set { this.lot_attr02 = value; }
        }

        private string lot_attr03;
        [DataMember]
        public string LotAttr03
        {
            get { return lot_attr03; }
            set { this.lot_attr03 = value; }
        }

        private string lot_attr04;
        [DataMember]
        public string LotAttr04
        {
            get { return lot_attr04; }
            set { this.lot_attr04 = value; }
        }

        private string lot_attr05;
        [DataMember]
        public string LotAttr05
        {
            get { return lot_attr05; }
            set { this.lot_attr05 = value; }
        }

        private string lot_attr06;
        [DataMember]
        public string LotAttr06
        {
            get { return lot_attr06; }
            set { this.lot_attr06 = value; }
        }

        private string lot_attr07;
        [DataMember]
        public string LotAttr07
        {
            get { return lot_attr07; }
            set { this.lot_attr07 = value; }
        }

        private string lot_attr08;
        [DataMember]
        public string LotAttr08
        {
            get { return lot_attr08; }
            set { this.lot_attr08 = value; }
        }

        private string lot_attr09;
        [DataMember]
        public string LotAttr09
        {
            get { return lot_attr09; }
            set { this.lot_attr09 = value; }
        }

        private string lot_attr10;
        [DataMember]
        public string LotAttr10
        {
            get { return lot_attr10; }
            set { this.lot_attr10 = value; }
        }

        private DateTime produce_date;
        [DataMember]
        public DateTime ProduceDate
        {
            get { return produce_date; }
            set { this.produce_date = value; }
        }

        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }
    }
}
