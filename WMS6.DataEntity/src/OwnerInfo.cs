using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// An owner that a user may work for; IsDefault marks the default one.
    /// </summary>
    [DataContract]
    public class OwnerInfo
    {
        private string is_default;
        [DataMember]
        public string IsDefault
        {
            get { return is_default; }
            set { this.is_default = value; }
        }

        private string owner_id;
        [DataMember]
        public string OwnerID
        {
            get { return owner_id; }
            set { this.owner_id = value; }
        }
    }
}
