using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A field name of a table (CommonMethodBLL.GetFieldNameByTableName).
    /// </summary>
    [DataContract]
    public class FieldNameInfo
    {
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string DataType { get; set; }
    }
}
