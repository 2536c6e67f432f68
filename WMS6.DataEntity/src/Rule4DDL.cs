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
        [DataMember]
        public string RuleID { get; set; }
        [DataMember]
        public string Descr { get; set; }
    }
}
