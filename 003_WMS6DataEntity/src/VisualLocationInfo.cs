using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A location as the visual warehouse map shows it.
    /// </summary>
    [DataContract]
    public class VisualLocationInfo
    {
    }
}
