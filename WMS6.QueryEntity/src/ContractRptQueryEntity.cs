/*
 * Holds filter values for a contract report query as a serializable data contract. Each of its
 * four string properties carries a data member attribute, so its value is serialized. The setters
 * store values without any check.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
	[DataContract]
    public class ContractRptQueryEntity : BaseQuery
    {
		#region Model

        private string _ownerID;
        private string _isAudit;
        private string _reminderDays;
        private string _days;

        [DataMember]
        public string OwnerID
        {
            set { _ownerID = value; }
            get { return _ownerID; }
        }

        [DataMember]
        public string IsAudit
        {
            set { _isAudit = value; }
            get { return _isAudit; }
        }

        /// <summary>
        /// Day counts are kept as strings. Nothing here parses them or checks their range, so null,
        /// empty or non-numeric text is stored and serialized unchanged.
        /// </summary>
        [DataMember]
        public string ReminderDays
        {
            set { _reminderDays = value; }
            get { return _reminderDays; }
        }

        [DataMember]
        public string Days
        {
            set { _days = value; }
            get { return _days; }
        }
		#endregion Model

    }
}
