/*
 * Holds a receipt header for the RF screens as a DataContract: sixteen private fields, each behind
 * a public get/set DataMember property, with no logic. Its dates are DateTime values, so any left
 * unset carry DateTime.MinValue; its strings default to null, and its flags are held as text.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A receipt header as the RF screens show it.
    /// </summary>
    [DataContract]
    public class RFReceiptInfo
    {
        /// <summary>
        /// ArrivalDate, ExpectedReceiptDate and ReceiptDate are independent. Nothing here orders
        /// them or requires one to come before another.
        /// </summary>
        private DateTime arrival_date;
        [DataMember]
        public DateTime ArrivalDate
        {
            get { return arrival_date; }
            set { this.arrival_date = value; }
        }

        private string carrier_id;
        [DataMember]
        public string CarrierID
        {
            get { return carrier_id; }
            set { this.carrier_id = value; }
        }

        private string carrier_name;
        [DataMember]
        public string CarrierName
        {
            get { return carrier_name; }
            set { this.carrier_name = value; }
        }

        private DateTime expected_receipt_date;
        [DataMember]
        public DateTime ExpectedReceiptDate
        {
            get { return expected_receipt_date; }
            set { this.expected_receipt_date = value; }
        }

        private string external_receipt_id;
        [DataMember]
        public string ExternalReceiptID
        {
            get { return external_receipt_id; }
            set { this.external_receipt_id = value; }
        }

        /// <summary>
        /// IsPalletized is a string, not a bool, so any text is accepted. Whatever reads it must
        /// agree with the writer on the values used.
        /// </summary>
        private string is_palletized;
        [DataMember]
        public string IsPalletized
        {
            get { return is_palletized; }
            set { this.is_palletized = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }

        private string po_id;
        [DataMember]
        public string PoID
        {
            get { return po_id; }
            set { this.po_id = value; }
        }

        private DateTime receipt_date;
        [DataMember]
        public DateTime ReceiptDate
        {
            get { return receipt_date; }
            set { this.receipt_date = value; }
        }

        /// <summary>
        /// ReceiptID is a plain string with no format check. RFReceiptDetailInfo and
        /// RFPutawayDetailInfo have a string member of the same name, so values copy across without
        /// conversion.
        /// </summary>
        private string receipt_id;
        [DataMember]
        public string ReceiptID
        {
            get { return receipt_id; }
            set { this.receipt_id = value; }
        }

        private string receipt_type;
        [DataMember]
        public string ReceiptType
        {
            get { return receipt_type; }
            set { this.receipt_type = value; }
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

        /// <summary>
        /// VendorID and VendorName, like CarrierID and CarrierName, are stored side by side; the
        /// name is not looked up from the id here.
        /// </summary>
        private string vendor_id;
        [DataMember]
        public string VendorID
        {
            get { return vendor_id; }
            set { this.vendor_id = value; }
        }

        private string vendor_name;
        [DataMember]
        public string VendorName
        {
            get { return vendor_name; }
            set { this.vendor_name = value; }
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
