using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A lot template for a drop-down list (CommonMethodBLL.GetLotTemplate4Select); the repository reads no member of it.
    /// </summary>
    [DataContract]
    public class LotTemplate4DDL
    {
    }
}
