/*
 * Holds the header values of one receipt together with a list of detail rows as a serializable
 * data-contract object. Properties only read and write their private fields. The header
 * constructor fills every header value but never the detail list, which callers assign separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace WMS6.DataEntity
{
    [DataContract]
    public class PrintPutawayReportInfo
    {
        #region Fields and field-property definition

        string _ReceiptID;
        [DataMember]
        public string ReceiptID { get { return _ReceiptID; } set { _ReceiptID = value; } }
        string _ExternalReceiptID;
        [DataMember]
        public string ExternalReceiptID { get { return _ExternalReceiptID; } set { _ExternalReceiptID = value; } }
        DateTime _ReceiptDate;
        [DataMember]
        public DateTime ReceiptDate { get { return _ReceiptDate; } set { _ReceiptDate = value; } }
        string _OwnerID;
        [DataMember]
        public string OwnerID { get { return _OwnerID; } set { _OwnerID = value; } }
        string _OwnerName;
        [DataMember]
        public string OwnerName { get { return _OwnerName; } set { _OwnerName = value; } }
        string _VendorID;
        [DataMember]
        public string VendorID { get { return _VendorID; } set { _VendorID = value; } }
        string _VendorName;
        [DataMember]
        public string VendorName { get { return _VendorName; } set { _VendorName = value; } }
        /// <summary>
        /// Kept as a string rather than a bool, so any text is accepted and no value is checked
        /// here.
        /// </summary>
        string _IsPalletized;
        [DataMember]
        public string IsPalletized { get { return _IsPalletized; } set { _IsPalletized = value; } }
        /// <summary>
        /// Starts as null under both constructors, so code that adds rows must assign a list first.
        /// </summary>
        List<PrintPutawayDetailInfo> _PrintPutawayDetailInfos;
        [DataMember]
        public List<PrintPutawayDetailInfo> PrintPutawayDetailInfos { get { return _PrintPutawayDetailInfos; } set { _PrintPutawayDetailInfos = value; } }

        #endregion

        #region ======Constructors======
        public PrintPutawayReportInfo()
        {
        }
        /// <summary>
        /// Takes only header values and leaves the detail list untouched. The adjacent string
        /// parameters still compile if two are swapped, so argument order must match the parameter
        /// list.
        /// </summary>
        public PrintPutawayReportInfo(string receiptID, string externalReceiptID, DateTime receiptDate, string ownerID,
                                  string ownerName, string vendorID, string vendorName, string ispalletized)
        {
            this.ReceiptID = receiptID;
            this.ExternalReceiptID = externalReceiptID;
            this.ReceiptDate = receiptDate;
            this.OwnerID = ownerID;
            this.OwnerName = ownerName;
            this.VendorID = vendorID;
            this.VendorName = vendorName;
            this.IsPalletized = ispalletized;
        }
        #endregion
    }
}
