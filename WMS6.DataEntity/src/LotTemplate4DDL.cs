using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A lot template for a drop-down list (CommonMethodBLL.GetLotTemplate4Select).
    /// </summary>
    [DataContract]
    public class LotTemplate4DDL
    {
        [DataMember]
        public string LotTemplateID { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
