/*
 * Pairs a preference ID with its value as a serializable data contract, for use in
 * PreferenceProfileInfo.PreferenceProfileDetailInfos; both members are unchecked strings that
 * start null.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One preference value of a profile.
    /// </summary>
    [DataContract]
    public class PreferenceProfileDetailInfo
    {
        private string preference_id;
        [DataMember]
        public string PreferenceID
        {
            get { return preference_id; }
            set { this.preference_id = value; }
        }

        private string preference_value;
        [DataMember]
        public string PreferenceValue
        {
            get { return preference_value; }
            set { this.preference_value = value; }
        }
    }
}
