using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Loc Addr query conditions
    /// </summary>
    [DataContract]
    public class LocAddrQueryEntity : BaseQuery
    {
        /// <summary>
        /// Loc Addr ID
        /// </summary>
        [DataMember]
        public string LocAddrID { get; set; }

        /// <summary>
        /// Loc Site ID
        /// </summary>
        [DataMember]
        public string LocSiteID { get; set; }

        /// <summary>
        /// Contact Name
        /// </summary>
        [DataMember]
        public string ContactName { get; set; }

        /// <summary>
        /// Telephone
        /// </summary>
        [DataMember]
        public string Telephone { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        [DataMember]
        public string Fax { get; set; }

        /// <summary>
        /// Province
        /// </summary>
        [DataMember]
        public string Province { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember]
        public string Zip { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Is Weekend Work
        /// </summary>
        [DataMember]
        public string IsWeekendWork { get; set; }

        /// <summary>
        /// Remark
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
