using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// User Mst query conditions
    /// </summary>
    [DataContract]
    public class UserMstQueryEntity : BaseQuery
    {
        /// <summary>
        /// User ID
        /// </summary>
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// User Name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [DataMember]
        public string City { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [DataMember]
        public string Country { get; set; }

        /// <summary>
        /// Department
        /// </summary>
        [DataMember]
        public string Department { get; set; }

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
        /// Mobile
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }

        /// <summary>
        /// State
        /// </summary>
        [DataMember]
        public string State { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember]
        public string Zip { get; set; }

        /// <summary>
        /// Phone
        /// </summary>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>
        /// Is Wh User
        /// </summary>
        [DataMember]
        public string IsWhUser { get; set; }
    }
}
