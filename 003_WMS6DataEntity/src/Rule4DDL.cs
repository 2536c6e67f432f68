using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A rule for drop-down lists.
    /// </summary>
    [DataContract]
    public class Rule4DDL
    {
    }
}
