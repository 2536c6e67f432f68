/*
 * Reads and writes invoice detail lines keyed by INVOICE_ID and LINE_ID, with whLoginID filled
 * into each statement's {0} before the table name. Writes and deletes repeat for every prefix in
 * dataBaseID and add up the affected rows, while reads use one prefix. LINE_ID is compared as
 * text, so callers pass line numbers as strings.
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
    /// 发票明细 (INVOICE_DETAIL): the statements an invoice bills, with the amount paid on each.
    /// </summary>
    public class InvoiceDetailDA : IInvoiceDetailDA
    {
        private const string SQL_SELECT = "SELECT INVOICE_DETAIL.* FROM {0}INVOICE_DETAIL INVOICE_DETAIL";
        /// <summary>
        /// Only these seven columns are set; this statement writes no timestamp and no CREATED_BY.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INVOICE_DETAIL (INVOICE_AMOUNT, INVOICE_ID, LINE_ID, PAY_AMOUNT, STATEMENT_ID, STATUS, UPDATED_BY) VALUES (@INVOICE_AMOUNT, @INVOICE_ID, @LINE_ID, @PAY_AMOUNT, @STATEMENT_ID, @STATUS, @UPDATED_BY)";
        /// <summary>
        /// The row is found by INVOICE_ID and LINE_ID, and the update changes neither of them.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}INVOICE_DETAIL SET INVOICE_AMOUNT = @INVOICE_AMOUNT, PAY_AMOUNT = @PAY_AMOUNT, STATEMENT_ID = @STATEMENT_ID, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY WHERE INVOICE_ID = @INVOICE_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Removes every line of the listed invoices under each prefix, passing null for the
        /// database and transaction. Each prefix builds a fresh ps so that its IN parameters stay
        /// with its own statement.
        /// </summary>
        public int DeleteInvoiceDetail(List<string> invoiceID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                string sql = string.Format("DELETE FROM {0}INVOICE_DETAIL WHERE INVOICE_ID IN {1}", whLoginID, DAHelper.InList(invoiceID, ps, "ID"));
                count += DAHelper.Execute(null, null, sql, ps.ToArray());
            }
            return count;
        }

        /// <summary>
        /// Deletes the lines invoiceID[i], lineID[i].
        /// </summary>
        public int DeleteInvoiceDetail(DataBase dataBase, DbTransaction tran, List<string> invoiceID, List<string> lineID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Pairs are matched by index, so row i deletes invoiceID[i] with lineID[i]. lineID
                // needs at least invoiceID.Count entries or the indexing throws
                // ArgumentOutOfRangeException, and extra lineID entries are ignored. Two pairs
                // over two prefixes run four DELETEs.
                for (int i = 0; i < invoiceID.Count; i++)
                {
                    string sql = string.Format("DELETE FROM {0}INVOICE_DETAIL WHERE INVOICE_ID = @INVOICE_ID AND LINE_ID::TEXT = @LINE_ID", whLoginID);
                    count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("INVOICE_ID", invoiceID[i]), DAHelper.Param("LINE_ID", lineID[i]));
                }
            }
            return count;
        }

        public InvoiceDetailInfo GetInvoiceDetailByID(string invoiceID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetInvoiceDetailByID(null, null, invoiceID, lineID, whLoginID, pubParasInfo);
        }

        public InvoiceDetailInfo GetInvoiceDetailByID(DataBase dataBase, DbTransaction tran, string invoiceID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // LINE_ID is compared as text, as in the delete, and First returns the matching line.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE INVOICE_DETAIL.INVOICE_ID = @INVOICE_ID AND INVOICE_DETAIL.LINE_ID::TEXT = @LINE_ID";
            return DAHelper.First<InvoiceDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INVOICE_ID", invoiceID), DAHelper.Param("LINE_ID", lineID)));
        }

        public List<InvoiceDetailInfo> GetInvoiceDetailListByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetInvoiceDetailListByID(null, null, id, whLoginID, pubParasInfo);
        }

        public List<InvoiceDetailInfo> GetInvoiceDetailListByID(DataBase dataBase, DbTransaction tran, string invoiceID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Lines are ordered by LINE_ID in the column's own type, not by the text cast used in
            // the lookups.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE INVOICE_DETAIL.INVOICE_ID = @INVOICE_ID ORDER BY INVOICE_DETAIL.LINE_ID";
            return DAHelper.ToList<InvoiceDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INVOICE_ID", invoiceID)));
        }

        public int InsertInvoiceDetail(DataBase dataBase, DbTransaction tran, InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, invoiceDetailInfo, dataBaseID);
        }

        public int UpdateInvoiceDetail(DataBase dataBase, DbTransaction tran, InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, invoiceDetailInfo, dataBaseID);
        }

        public int UpdateInvoiceDetail(InvoiceDetailInfo invoiceDetailInfo, List<string> dataBaseID)
        {
            // Runs the same update as the overload above, with null passed for the database and
            // transaction.
            return Write(null, null, SQL_UPDATE, invoiceDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Fills in the prefix, binds the entity against that filled statement and sums the rows
        /// per prefix. An update that matches no line adds 0, so a total of 0 means no prefix held
        /// that INVOICE_ID and LINE_ID.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sqlFormat, InvoiceDetailInfo info, List<string> dataBaseID)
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
