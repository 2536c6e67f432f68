using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Driver query conditions
    /// </summary>
    [DataContract]
    public class DriverQueryEntity : BaseQuery
    {
        /// <summary>
        /// Driver ID
        /// </summary>
        [DataMember]
        public string DriverID { get; set; }

        /// <summary>
        /// Driver Name
        /// </summary>
        [DataMember]
        public string DriverName { get; set; }

        /// <summary>
        /// Sex
        /// </summary>
        [DataMember]
        public string Sex { get; set; }

        /// <summary>
        /// Age
        /// </summary>
        [DataMember]
        public string Age { get; set; }

        /// <summary>
        /// Id Card
        /// </summary>
        [DataMember]
        public string IdCard { get; set; }

        /// <summary>
        /// Driver Card No
        /// </summary>
        [DataMember]
        public string DriverCardNo { get; set; }

        /// <summary>
        /// Driver Card Type
        /// </summary>
        [DataMember]
        public string DriverCardType { get; set; }

        /// <summary>
        /// Telephone
        /// </summary>
        [DataMember]
        public string Telephone { get; set; }

        /// <summary>
        /// Address
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Zip
        /// </summary>
        [DataMember]
        public string Zip { get; set; }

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
        /// Status
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Is Active
        /// </summary>
        [DataMember]
        public string IsActive { get; set; }
    }
}
