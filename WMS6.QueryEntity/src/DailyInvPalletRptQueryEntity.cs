/*
 * Holds owner, SKU and start and end date-time values as plain strings in a serializable data
 * contract that extends BaseQuery.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class DailyInvPalletRptQueryEntity : BaseQuery
    {
        private string _OWNER_ID;
        private string _SKU_ID;
        /// <summary>
        /// The date bounds stay unparsed strings, so nothing here checks their format or that the
        /// start precedes the end.
        /// </summary>
        private string _StartDateTime;
        private string _EndDateTime;

        /// <summary>
        /// Only properties marked DataMember are serialized, not their backing fields.
        /// </summary>
        [DataMember]
        public string OWNER_ID
        {
            get { return _OWNER_ID; }
            set { _OWNER_ID = value; }
        }

        [DataMember]
        public string SKU_ID
        {
            get { return _SKU_ID; }
            set { _SKU_ID = value; }
        }

        [DataMember]
        public string StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }

        [DataMember]
        public string EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }
    }
}
