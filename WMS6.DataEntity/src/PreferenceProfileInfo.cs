/*
 * Carries a user's preference profile and its ID/value pairs as a data contract, with the pairs
 * held in PreferenceProfileDetailInfos. Every property is a plain wrapper that the class never
 * validates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A user's preference profile with its values; IsReset asks to go back to the defaults.
    /// </summary>
    [DataContract]
    public class PreferenceProfileInfo
    {
        /// <summary>
        /// As a bool, IsReset defaults to false both on a new object and when an incoming message
        /// leaves it out.
        /// </summary>
        private bool is_reset;
        [DataMember]
        public bool IsReset
        {
            get { return is_reset; }
            set { this.is_reset = value; }
        }

        /// <summary>
        /// The list is null until assigned, and also after deserializing a message that omits it,
        /// so code must check for null before iterating.
        /// </summary>
        private List<PreferenceProfileDetailInfo> preference_profile_detail_infos;
        [DataMember]
        public List<PreferenceProfileDetailInfo> PreferenceProfileDetailInfos
        {
            get { return preference_profile_detail_infos; }
            set { this.preference_profile_detail_infos = value; }
        }

        private string preference_profile_id;
        [DataMember]
        public string PreferenceProfileID
        {
            get { return preference_profile_id; }
            set { this.preference_profile_id = value; }
        }

        private string updated_by;
        [DataMember]
        public string UpdatedBy
        {
            get { return updated_by; }
            set { this.updated_by = value; }
        }

        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }
    }
}
