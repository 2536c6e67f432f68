/*
 * Carries a record keyed by warehouse, invoice, line and sequence identifiers, plus a decimal pay
 * amount, a remark, a statement reference and audit fields, as a WCF data contract. All thirteen
 * properties are DataMembers over private fields, and the full constructor fills them, ending with
 * StatementID.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    [DataContract]
    public class InvoicePaymentDetailInfo
    {
        private int _rowid;
        private string _wh_id;
        private string _invoice_id;
        /// <summary>
        /// LineID and SeqNo are independent ints, and nothing here checks that their combination is
        /// unique.
        /// </summary>
        private int _line_id;
        private int _seq_no;
        /// <summary>
        /// Decimal keeps the amount exact in base ten, so 0.1 is stored without the rounding a
        /// double would add; there is no sign or range check.
        /// </summary>
        private decimal _pay_amount;
        private string _remark;
        private byte[] _ts;
        private string _created_by;
        private DateTime _created_date;
        private string _updated_by;
        private DateTime _updated_date;
        /// <summary>
        /// StatementID is declared last and exposed after the constructor region.
        /// DataContractSerializer orders members that have no explicit Order alphabetically, so its
        /// place in the file does not change the serialized layout.
        /// </summary>
        private string _statementid;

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
        public string InvoiceID
        {
            get { return _invoice_id; }
            set { _invoice_id = value; }
        }

        [DataMember]
        public int LineID
        {
            get { return _line_id; }
            set { _line_id = value; }
        }

        [DataMember]
        public int SeqNo
        {
            get { return _seq_no; }
            set { _seq_no = value; }
        }

        [DataMember]
        public decimal PayAmount
        {
            get { return _pay_amount; }
            set { _pay_amount = value; }
        }

        [DataMember]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        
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

        #region constructor
        public InvoicePaymentDetailInfo() { }

        /// <summary>
        /// statementid is the final parameter and callers must pass it. Because it and remark are
        /// both strings, a call with them out of order still compiles.
        /// </summary>
        public InvoicePaymentDetailInfo(int rowid, string wh_id, string invoice_id, int line_id, int seq_no, decimal pay_amount, string remark, byte[] ts, string created_by, DateTime created_date, string updated_by, DateTime updated_date, string statementid)
        {
            RowID = rowid;

            WhID = wh_id;

            InvoiceID = invoice_id;

            LineID = line_id;

            SeqNo = seq_no;

            PayAmount = pay_amount;

            Remark = remark;

            Ts = ts;

            CreatedBy = created_by;

            CreatedDate = created_date;

            UpdatedBy = updated_by;

            UpdatedDate = updated_date;
            
            StatementID = statementid;
        }     
        #endregion

        [DataMember]
        public string StatementID
        {
            get { return _statementid; }
            set { _statementid = value; }
        }


    }
}
