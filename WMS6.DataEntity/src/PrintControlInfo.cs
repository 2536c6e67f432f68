/*
 * Carries one print-control record between layers as a data contract: warehouse, print type,
 * document and document-line identifiers, a printed flag, a print count, a byte array Ts and the
 * created/updated audit pairs. Every [DataMember] property reads and writes its own private field
 * with no checks, so IsPrinted and the identifiers accept any string, including null. Instances
 * come from the empty constructor plus property setters, or from the twelve-argument constructor,
 * which passes each value through the matching setter.
 */
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// 打印控制表
    /// </summary>
    [DataContract]
    public class PrintControlInfo
    {
        [DataMember]
        public int RowID
        {
            get { return _rowID; }
            set { _rowID = value; }
        }
        [DataMember]
        public string WhID
        {
            get { return _wh_id; }
            set { _wh_id = value; }
        }
        [DataMember]
        public string PrintType
        {
            get { return _print_type; }
            set { _print_type = value; }
        }
        [DataMember]
        public string DocID
        {
            get { return _doc_id; }
            set { _doc_id = value; }
        }
        [DataMember]
        public string DocLineID
        {
            get { return _doc_line_id; }
            set { _doc_line_id = value; }
        }
        [DataMember]
        public string IsPrinted
        {
            get { return _is_printed; }
            set { _is_printed = value; }
        }
        /// <summary>
        /// Stored as a plain int. Nothing here increments it or ties it to IsPrinted, so callers
        /// must keep the two consistent.
        /// </summary>
        [DataMember]
        public int PrintCount
        {
            get { return _print_count; }
            set { _print_count = value; }
        }
        /// <summary>
        /// The setter stores the array reference itself, so later changes to the caller's array
        /// show through this property and are serialized with it.
        /// </summary>
        [DataMember]
        public byte[] Ts
        {
            get { return _ts; }
            set { _ts = value; }
        }
        [DataMember]
        public string CreatedBy
        {
            get { return _created_by; }
            set { _created_by = value; }
        }
        [DataMember]
        public System.DateTime CreatedDate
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
        public System.DateTime UpdatedDate
        {
            get { return _updated_date; }
            set { _updated_date = value; }
        }

        /// <summary>
        /// Used when the object is built up through setters. CreatedDate and UpdatedDate stay at
        /// DateTime.MinValue until they are assigned.
        /// </summary>
        public PrintControlInfo()
        {
        }
        public PrintControlInfo(int rowid, string wh_id, string print_type, string doc_id, string doc_line_id, string is_printed, int print_count, byte[] ts, string created_by, System.DateTime created_date, string updated_by, System.DateTime updated_date)
        {
            this.RowID = rowid;
            this.WhID = wh_id;
            this.PrintType = print_type;
            this.DocID = doc_id;
            this.DocLineID = doc_line_id;
            this.IsPrinted = is_printed;
            this.PrintCount = print_count;
            this.Ts = ts;
            this.CreatedBy = created_by;
            this.CreatedDate = created_date;
            this.UpdatedBy = updated_by;
            this.UpdatedDate = updated_date;
        }
        #region 私有变量
        int _rowID;
        string _wh_id;
        string _print_type;
        string _doc_id;
        string _doc_line_id;
        string _is_printed;
        int _print_count;
        byte[] _ts;
        string _created_by;
        System.DateTime _created_date;
        string _updated_by;
        System.DateTime _updated_date;
        #endregion
    }
}
