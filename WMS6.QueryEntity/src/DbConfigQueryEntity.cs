using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Db Config query conditions
    /// </summary>
    [DataContract]
    public class DbConfigQueryEntity : BaseQuery
    {
        /// <summary>
        /// Wh Db Name
        /// </summary>
        [DataMember]
        public string WhDbName { get; set; }

        /// <summary>
        /// Wh Db Desc
        /// </summary>
        [DataMember]
        public string WhDbDesc { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
