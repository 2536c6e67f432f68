using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// Receipt validation settings as the RF screens read them.
    /// </summary>
    [DataContract]
    public class RFReceiptValidationInfo
    {
    }
}
