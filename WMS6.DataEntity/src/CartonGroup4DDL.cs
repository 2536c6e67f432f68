using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A carton group for a drop-down list (CommonMethodBLL.GetCartonGroup4Select).
    /// </summary>
    [DataContract]
    public class CartonGroup4DDL
    {
        [DataMember]
        public string CartonGroup { get; set; }
    }
}
