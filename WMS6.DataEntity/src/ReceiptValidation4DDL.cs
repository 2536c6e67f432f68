using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A receipt validation for drop-down lists.
    /// </summary>
    [DataContract]
    public class ReceiptValidation4DDL
    {
        [DataMember]
        public string ReceiptValidationID { get; set; }
    }
}
