/*
 * Reads and inserts invoice payment records in INVOICE_PAYMENT_DETAIL, with whLoginID filled in
 * before the table name. Listing returns an invoice's payments in SEQ_NO order, the max query
 * reports the highest SEQ_NO so far, and inserts repeat once for each prefix in dataBaseID.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 发票付款明细 (INVOICE_PAYMENT_DETAIL): the payments on an invoice's lines, numbered by SEQ_NO.
    /// </summary>
    public class InvoicePaymentDetailDA : IInvoicePaymentDetailDA
    {
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE both come from LOCALTIMESTAMP, and SEQ_NO is taken from
        /// the entity as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INVOICE_PAYMENT_DETAIL (WH_ID, INVOICE_ID, LINE_ID, SEQ_NO, PAY_AMOUNT, REMARK, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, STATEMENT_ID) VALUES (@WH_ID, @INVOICE_ID, @LINE_ID, @SEQ_NO, @PAY_AMOUNT, @REMARK, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @STATEMENT_ID)";

        public List<InvoicePaymentDetailInfo> GetInvoicePaymentDetailListByID(string id, string whLoginID)
        {
            string sql = string.Format("SELECT * FROM {0}INVOICE_PAYMENT_DETAIL WHERE INVOICE_ID = @INVOICE_ID ORDER BY SEQ_NO", whLoginID);
            return DAHelper.ToList<InvoicePaymentDetailInfo>(DAHelper.Query(sql, DAHelper.Param("INVOICE_ID", id)));
        }

        /// <summary>
        /// The highest SEQ_NO of the invoice's payments, "0" when it has none.
        /// </summary>
        public string GetInvoicePaymentDetailMaxSeq(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID)
        {
            // COALESCE turns the NULL that MAX gives over no rows into 0. Payments numbered 1, 2
            // and 5 yield "5", and an invoice with no payments yields "0".
            string sql = string.Format("SELECT COALESCE(MAX(SEQ_NO), 0) FROM {0}INVOICE_PAYMENT_DETAIL WHERE INVOICE_ID = @INVOICE_ID", whLoginID);
            return DAHelper.Scalar(dataBase, tran, sql, DAHelper.Param("INVOICE_ID", invoiceID)).ToString();
        }

        public int InsertInvoicePaymentDetail(DataBase dataBase, DbTransaction tran, InvoicePaymentDetailInfo invoicePaymentDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                // The returned count is the sum over prefixes: 2 when one payment is inserted
                // under two prefixes.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invoicePaymentDetailInfo));
            }
            return count;
        }
    }
}
