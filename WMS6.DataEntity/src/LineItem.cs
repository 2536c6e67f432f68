using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One line of a CEA ERP result (CEAMIGOInfo, CEASOdeliveryInfo); the repository reads no member of it.
    /// </summary>
    [DataContract]
    public class LineItem
    {
    }
}
