using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// The initial settings of a grid view (CommonMethodBLL.GetInitGridviewInfos).
    /// </summary>
    [DataContract]
    public class InitGridviewInfo
    {
        private string function_id;
        [DataMember]
        public string FunctionID
        {
            get { return function_id; }
            set { this.function_id = value; }
        }
    }
}
