/*
 * Records one EDI log entry: when it was logged, a description, whether it succeeded, UserID and
 * WhID, and four Udf strings. Unlike the other entities it has no created or updated audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// One row of the EDI_LOG table.
    /// </summary>
    [DataContract]
    public class EdiLogInfo
    {
        /// <summary>
        /// IsSuccess is a string rather than a bool, so a null or unrecognised value is kept as is,
        /// and readers must decide how to treat it.
        /// </summary>
        private string is_success;
        [DataMember]
        public string IsSuccess
        {
            get { return is_success; }
            set { this.is_success = value; }
        }

        /// <summary>
        /// LogDate is the only date here and stays at DateTime.MinValue if the writer never sets
        /// it.
        /// </summary>
        private DateTime log_date;
        [DataMember]
        public DateTime LogDate
        {
            get { return log_date; }
            set { this.log_date = value; }
        }

        private string log_descr;
        [DataMember]
        public string LogDescr
        {
            get { return log_descr; }
            set { this.log_descr = value; }
        }

        private string udf1;
        [DataMember]
        public string Udf1
        {
            get { return udf1; }
            set { this.udf1 = value; }
        }

        private string udf2;
        [DataMember]
        public string Udf2
        {
            get { return udf2; }
            set { this.udf2 = value; }
        }

        private string udf3;
        [DataMember]
        public string Udf3
        {
            get { return udf3; }
            set { this.udf3 = value; }
        }

        private string udf4;
        [DataMember]
        public string Udf4
        {
            get { return udf4; }
            set { this.udf4 = value; }
        }

        private string user_id;
        [DataMember]
        public string UserID
        {
            get { return user_id; }
            set { this.user_id = value; }
        }

        private string wh_id;
        [DataMember]
        public string WhID
        {
            get { return wh_id; }
            set { this.wh_id = value; }
        }
    }
}
