using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Loc Site query conditions
    /// </summary>
    [DataContract]
    public class LocSiteQueryEntity : BaseQuery
    {
        /// <summary>
        /// Loc Site ID
        /// </summary>
        [DataMember]
        public string LocSiteID { get; set; }

        /// <summary>
        /// Descr
        /// </summary>
        [DataMember]
        public string Descr { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
