using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Init Gridview query conditions
    /// </summary>
    [DataContract]
    public class InitGridviewQueryEntity : BaseQuery
    {
        /// <summary>
        /// Function ID
        /// </summary>
        [DataMember]
        public string FunctionID { get; set; }

        /// <summary>
        /// Gridview ID
        /// </summary>
        [DataMember]
        public string GridviewID { get; set; }

        /// <summary>
        /// Function Name
        /// </summary>
        [DataMember]
        public string FunctionName { get; set; }

        /// <summary>
        /// Function Group Name
        /// </summary>
        [DataMember]
        public string FunctionGroupName { get; set; }
    }
}
