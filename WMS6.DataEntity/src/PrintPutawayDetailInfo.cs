using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A line of the printed putaway report.
    /// </summary>
    [DataContract]
    public class PrintPutawayDetailInfo
    {
    }
}
