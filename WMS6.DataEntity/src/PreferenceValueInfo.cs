/*
 * Has the same members as PreferenceProfileDetailInfo, but is a separate data contract named after
 * this class.
 */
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
        [DataMember]
        public string PreferenceID { get; set; }
        [DataMember]
        public string PreferenceValue { get; set; }
    }
}
