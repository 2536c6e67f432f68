/*
 * Pairs a FunctionID with a GirdviewID in a two-member DataContract whose string properties pass
 * straight through to private fields and read as null until set.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the CUST_GRIDVIEW table.
    /// </summary>
    [DataContract]
    public class CustGridviewInfo
    {
        private string function_id;
        [DataMember]
        public string FunctionID
        {
            get { return function_id; }
            set { this.function_id = value; }
        }

        private string girdview_id;
        [DataMember]
        public string GirdviewID
        {
            get { return girdview_id; }
            set { this.girdview_id = value; }
        }
    }
}
