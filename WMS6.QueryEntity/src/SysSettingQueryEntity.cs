using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Sys Setting query conditions
    /// </summary>
    [DataContract]
    public class SysSettingQueryEntity : BaseQuery
    {
        /// <summary>
        /// Sys Setting ID
        /// </summary>
        [DataMember]
        public string SysSettingID { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Value Default
        /// </summary>
        [DataMember]
        public string ValueDefault { get; set; }

        /// <summary>
        /// Param Type
        /// </summary>
        [DataMember]
        public string ParamType { get; set; }

        /// <summary>
        /// Is Modifiable
        /// </summary>
        [DataMember]
        public string IsModifiable { get; set; }

        /// <summary>
        /// Effective
        /// </summary>
        [DataMember]
        public string Effective { get; set; }
    }
}
