/*
 * Carries owner, vendor and a day range as filters for the idle inventory report, serialized as a
 * data contract that extends BaseQuery.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class IdleInventoryRptQueryEntiry:BaseQuery
    {
        private string _ownerId;
        private string _vendorId;
        /// <summary>
        /// The day bounds are ints, so an unset bound is 0. Nothing here checks that MIN_DAYS does
        /// not exceed MAX_DAYS.
        /// </summary>
        private int _minDays;
        private int _maxDays;

        [DataMember]
        public string OWNER_ID
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }
        [DataMember]
        public string VENDOR_ID
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }
        [DataMember]
        public int MIN_DAYS
        {
            get { return _minDays; }
            set { _minDays = value; }
        }
        [DataMember]
        public int MAX_DAYS
        {
            get { return _maxDays; }
            set { _maxDays = value; }
        }
    }
}
