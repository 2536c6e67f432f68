using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// The initial settings of a grid view (CommonMethodBLL.GetInitGridviewInfos); the repository reads no member of it.
    /// </summary>
    [DataContract]
    public class InitGridviewInfo
    {
    }
}
