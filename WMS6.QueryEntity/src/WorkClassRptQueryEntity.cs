/*
 * Holds seven string filter values for a query, each a private field behind a DataMember property
 * on a data-contract class derived from BaseQuery. No value is validated or converted, and unset
 * values stay null.
 */
using System.Runtime.Serialization;

namespace WMS6.QueryEntity
{
    [DataContract]
    public class WorkClassRptQueryEntity : BaseQuery
    {
        private string _WORK_CLASS_ID;
        [DataMember]
        public string WORK_CLASS_ID
        {
            set { this._WORK_CLASS_ID = value; }
            get { return this._WORK_CLASS_ID; }
        }

        private string _FORKLIFT_DRIVER;
        [DataMember]
        public string FORKLIFT_DRIVER
        {
            set { this._FORKLIFT_DRIVER = value; }
            get { return this._FORKLIFT_DRIVER; }
        }

        private string _DOC_TYPE;
        [DataMember]
        public string DOC_TYPE
        {
            set { this._DOC_TYPE = value; }
            get { return this._DOC_TYPE; }
        }

        private string _WORK_TYPE;
        [DataMember]
        public string WORK_TYPE
        {
            set { this._WORK_TYPE = value; }
            get { return this._WORK_TYPE; }
        }

        /// <summary>
        /// A string rather than a bool, so any text is accepted and its meaning is left to whatever
        /// reads it.
        /// </summary>
        private string _IS_HOLIDAY;
        [DataMember]
        public string IS_HOLIDAY
        {
            set { this._IS_HOLIDAY = value; }
            get { return this._IS_HOLIDAY; }
        }

        /// <summary>
        /// Start and end are plain strings with no parsing and no check that the start comes before
        /// the end.
        /// </summary>
        private string _StartDateTime;
        [DataMember]
        public string StartDateTime
        {
            set { this._StartDateTime = value; }
            get { return this._StartDateTime; }
        }

        private string _EndDateTime;
        [DataMember]
        public string EndDateTime
        {
            set { this._EndDateTime = value; }
            get { return this._EndDateTime; }
        }
    }
}
