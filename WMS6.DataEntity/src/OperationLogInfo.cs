/*
 * Holds one operation log record as a data contract: a row number, a warehouse and user
 * identifier, a log date, a free-text description and five spare strings Udf1 to Udf5. Each value
 * sits in a private field behind a plain get/set property. Only those [DataMember] properties are
 * serialized, so the fields never appear in the contract. The object is filled either property by
 * property after the empty constructor or in one call through the ten-argument constructor.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 操作日志表
    /// </summary>
    [DataContract]
    public class OperationLogInfo
    {
        /// <summary>
        /// Leaves every field at its default: RowID is 0, LogDate is DateTime.MinValue, and all
        /// strings are null.
        /// </summary>
        public OperationLogInfo()
        {
        }

        /// <summary>
        /// Takes the values by position. The eight string parameters share one type, so swapping
        /// two of them still compiles and puts the data in the wrong property.
        /// </summary>
        public OperationLogInfo(int rowID, string whID, string userID, System.DateTime logDate, string operationDescr, string udf1, string udf2, string udf3, string udf4, string udf5)
        {
            RowID = rowID;
            WhID = whID;
            UserID = userID;
            LogDate = logDate;
            OperationDescr = operationDescr;
            Udf1 = udf1;
            Udf2 = udf2;
            Udf3 = udf3;
            Udf4 = udf4;
            Udf5 = udf5;
        }
        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _whID; }
            set { _whID = value; }
        }
        [DataMember]
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [DataMember]
        public System.DateTime LogDate
        {
            get { return _logDate; }
            set { _logDate = value; }
        }
        [DataMember]
        public string OperationDescr
        {
            get { return _operationDescr; }
            set { _operationDescr = value; }
        }
        [DataMember]
        public string Udf1
        {
            get { return _udf1; }
            set { _udf1 = value; }
        }
        [DataMember]
        public string Udf2
        {
            get { return _udf2; }
            set { _udf2 = value; }
        }
        [DataMember]
        public string Udf3
        {
            get { return _udf3; }
            set { _udf3 = value; }
        }
        [DataMember]
        public string Udf4
        {
            get { return _udf4; }
            set { _udf4 = value; }
        }
        [DataMember]
        public string Udf5
        {
            get { return _udf5; }
            set { _udf5 = value; }
        }

        #region 私有变量
        int _rowID;
        string _whID;
        string _userID;
        System.DateTime _logDate;
        string _operationDescr;
        string _udf1;
        string _udf2;
        string _udf3;
        string _udf4;
        string _udf5;
        #endregion
    }
}
