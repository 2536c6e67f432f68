/*
 * Pairs an owner ID with its name as a data contract; the properties only read and write their
 * backing fields, so no value is checked or trimmed.
 */
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class Owner4DDL
    {
        private string _ownerID;
        private string _ownerName;

        [DataMember]
        public string OwnerID
        {
            get { return _ownerID; }
            set { _ownerID = value; }
        }

        [DataMember]
        public string OwnerName
        {
            get { return _ownerName; }
            set { _ownerName = value; }
        }

        /// <summary>
        /// With this constructor both properties stay null until assigned.
        /// </summary>
        public Owner4DDL()
        {
        }

        public Owner4DDL(string ownerid, string ownername)
        {
            this.OwnerID = ownerid;
            this.OwnerName = ownername;
        }
    }
}
