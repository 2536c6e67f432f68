/*
 * Reads and writes invoice headers in the INVOICE table, with each statement a format string whose
 * {0} takes a whLoginID placed directly before the table name. Reads use one such prefix. Inserts,
 * updates and deletes loop over a list of prefixes (dataBaseID), run the same statement for each
 * and return the summed count of affected rows. Overloads without a database and transaction pass
 * null for both to their full forms.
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
    /// 发票 (INVOICE)
    /// </summary>
    public class InvoiceDA : IInvoiceDA
    {
        private const string SQL_SELECT = "SELECT INVOICE.* FROM {0}INVOICE INVOICE";
        /// <summary>
        /// Both timestamp columns take the server's LOCALTIMESTAMP, so any dates held by the
        /// InvoiceInfo are not written.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INVOICE (WH_ID, WH_NAME, INVOICE_ID, BILLING_DATE, BILLING_OBJECT, BILLING_OBJECT_ID, DUE_FROM_TO, STATUS, IS_INVOICE_SUBMIT, IS_AMOUNT_SUBMIT, REMARK, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @WH_NAME, @INVOICE_ID, @BILLING_DATE, @BILLING_OBJECT, @BILLING_OBJECT_ID, @DUE_FROM_TO, @STATUS, @IS_INVOICE_SUBMIT, @IS_AMOUNT_SUBMIT, @REMARK, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// INVOICE_ID appears only in the WHERE clause, so an update never renames an invoice;
        /// CREATED_BY and CREATED_DATE keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}INVOICE SET WH_ID = @WH_ID, WH_NAME = @WH_NAME, BILLING_DATE = @BILLING_DATE, BILLING_OBJECT = @BILLING_OBJECT, BILLING_OBJECT_ID = @BILLING_OBJECT_ID, DUE_FROM_TO = @DUE_FROM_TO, STATUS = @STATUS, IS_INVOICE_SUBMIT = @IS_INVOICE_SUBMIT, IS_AMOUNT_SUBMIT = @IS_AMOUNT_SUBMIT, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE INVOICE_ID = @INVOICE_ID";

        public bool CheckInvoiceIDUnique(string invoiceID, string whLoginID)
        {
            return CheckInvoiceIDUnique(null, null, invoiceID, whLoginID);
        }

        public bool CheckInvoiceIDUnique(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID)
        {
            // Returns true when a row with this INVOICE_ID already exists in the prefixed INVOICE
            // table.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}INVOICE WHERE INVOICE_ID = @INVOICE_ID", whLoginID), DAHelper.Param("INVOICE_ID", invoiceID));
        }

        public int DeleteInvoice(DataBase dataBase, DbTransaction tran, List<string> invoiceID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Each prefix gets a fresh parameter list, because InList is handed ps while it
                // builds the IN text and those parameters go with that prefix's statement. For
                // example, two IDs over three prefixes run three DELETEs, and count totals the
                // rows all three remove.
                List<DbParameter> ps = new List<DbParameter>();
                string sql = string.Format("DELETE FROM {0}INVOICE WHERE INVOICE_ID IN {1}", whLoginID, DAHelper.InList(invoiceID, ps, "ID"));
                count += DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllInvoice(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY INVOICE.INVOICE_ID");
        }

        public InvoiceInfo GetInvoiceByID(string id, string whLoginID)
        {
            return GetInvoiceByID(null, null, id, whLoginID);
        }

        public InvoiceInfo GetInvoiceByID(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE INVOICE.INVOICE_ID = @INVOICE_ID";
            return DAHelper.First<InvoiceInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INVOICE_ID", invoiceID)));
        }

        public DataSet GetInvoiceByQueryList(List<string> filter, InvoiceQueryEntity invoiceQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where turns the filter fragments into the WHERE clause before Page is
            // applied with INVOICE.INVOICE_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(filter), invoiceQueryEntity, "INVOICE.INVOICE_ID"));
        }

        public int InsertInvoice(DataBase dataBase, DbTransaction tran, InvoiceInfo invoiceInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, invoiceInfo, dataBaseID);
        }

        public int UpdateInvoice(DataBase dataBase, DbTransaction tran, InvoiceInfo invoiceInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, invoiceInfo, dataBaseID);
        }

        /// <summary>
        /// Insert and update both use this. For each prefix it fills the format first and passes
        /// the filled statement to Bind with the entity, so binding works on the text that actually
        /// runs. The result is the sum over prefixes: 2 when the invoice is written under two
        /// prefixes.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sqlFormat, InvoiceInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(sqlFormat, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
