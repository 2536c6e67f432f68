/*
 * Holds one billing execution record for a warehouse as a serializable object. It has eight
 * private fields, and each one is exposed through a get/set property marked DataMember so
 * DataContractSerializer can carry it. The object is filled either by the parameterless
 * constructor followed by property setters, or by the full constructor. Neither path checks the
 * values it is given.
 */
using System;
using System.Runtime.Serialization;
namespace WMS6.DataEntity
{
    /// <summary>
    /// Only members marked DataMember are serialized. On deserialization DataContractSerializer
    /// fills the properties without running either constructor, so logic placed in a constructor
    /// would not run for received objects.
    /// </summary>
    [DataContract]
    public class BillingExecInfo
    {
        #region Field


        private int _rowid;
        private string _wh_id;
        /// <summary>
        /// The three DateTime fields stay at DateTime.MinValue when the object is built with the
        /// parameterless constructor and never set.
        /// </summary>
        private DateTime _execute_date;
        private string _status;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;

        #endregion

        #region Constructor

        public BillingExecInfo()
        {
        }

        /// <summary>
        /// Assigns through the properties in parameter order. Four of the eight parameters are
        /// strings, so two of them passed in the wrong position still compile.
        /// </summary>
        public BillingExecInfo(int rowid, string wh_id, DateTime execute_date, string status, string created_by, DateTime created_date, string updated_by, DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.ExecuteDate = execute_date;
            this.Status = status;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }

        #endregion

        #region Public Properity

        [DataMember]
        public int RowID
        {
            get { return _rowid; }
            set { _rowid = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }
        [DataMember]
        public DateTime ExecuteDate
        {
            get { return _execute_date; }
            set { _execute_date = value; }
        }
        [DataMember]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }
        [DataMember]
        public DateTime CreatedDate
        {
            get { return _created_date; }
            set { _created_date = value; }
        }
        [DataMember]
        public string UpdatedBy
        {
            get { return _updated_by; }
            set { _updated_by = value; }
        }
        [DataMember]
        public DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        #endregion
    }
}
