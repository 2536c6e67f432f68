using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A preference value.
    /// </summary>
    [DataContract]
    public class PreferenceValueInfo
    {
    }
}
