/*
 * Holds item number and time range filters for a report query as a data contract. Each of its
 * three string properties is marked for serialization, and setting a property does no validation.
 */
namespace WMS6.QueryEntity
{
    [System.Runtime.Serialization.DataContract]
    public class DeclarationsItemNoBlanaceRptQueryEntity : BaseQuery
    {
        #region Model

        private string _itemno;
        private string _starttime;
        private string _endtime;

        /// <summary>
        /// The serialized member takes the property name ItemNoID, not the name of its backing
        /// field _itemno.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ItemNoID
        {
            set { _itemno = value; }
            get { return _itemno; }
        }

        /// <summary>
        /// Start and end times are free text. Nothing here parses them or checks that the start
        /// comes before the end.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string StartTime
        {
            set { _starttime = value; }
            get { return _starttime; }
        }

        [System.Runtime.Serialization.DataMember]
        public string EndTime
        {
            set { _endtime = value; }
            get { return _endtime; }
        }
        #endregion Model
    }
}
