using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A field name of a table (CommonMethodBLL.GetFieldNameByTableName); the repository reads no member of it.
    /// </summary>
    [DataContract]
    public class FieldNameInfo
    {
    }
}
