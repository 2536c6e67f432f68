using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// What every BLL call carries about its caller: the current warehouse, the user and the user's language.
    /// </summary>
    [DataContract]
    public class PubParasInfo
    {
        private string current_wh;
        [DataMember]
        public string CurrentWH
        {
            get { return current_wh; }
            set { this.current_wh = value; }
        }

        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }

        private string user_language;
        [DataMember]
        public string UserLanguage
        {
            get { return user_language; }
            set { this.user_language = value; }
        }
    }
}
