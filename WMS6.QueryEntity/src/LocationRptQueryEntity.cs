/*
 * Holds six optional location filters as string members of a data contract derived from BaseQuery;
 * each property just stores and returns its backing field, so an unset member stays null.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    /// <summary>
    /// Because the class is marked DataContract, only members tagged DataMember are serialized; the
    /// attribute sits on the properties, so the serializer goes through them and the private fields
    /// are not part of the contract themselves.
    /// </summary>
    [DataContract]
    public class LocationRptQueryEntity:BaseQuery
    {
        private string _LOC;
        [DataMember]
        public string LOC
        {
            get { return _LOC; }
            set { _LOC = value; }
        }

        private string _ZONE_ID;
        [DataMember]
        public string ZONE_ID
        {
            get { return _ZONE_ID; }
            set { _ZONE_ID = value; }
        }

        private string _LOC_USAGE;
        [DataMember]
        public string LOC_USAGE
        {
            get { return _LOC_USAGE; }
            set { _LOC_USAGE = value; }
        }

        private string _ABC;
        [DataMember]
        public string ABC
        {
            get { return _ABC; }
            set { _ABC = value; }
        }

        private string _STATUS;
        [DataMember]
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        private string _LOC_FLAG;
        [DataMember]
        public string LOC_FLAG
        {
            get { return _LOC_FLAG; }
            set { _LOC_FLAG = value; }
        }
    }
}
