/*
 * Reads and writes lines of STATEMENT_DETAIL, each found by STATEMENT_ID plus LINE_ID, with
 * whLoginID placed directly before the table name. The lines of one statement can be fetched one
 * at a time or all in LINE_ID order. They can be deleted all together or by a list of line IDs.
 * Inserts and full updates take their parameters from a StatementDetailInfo through DAHelper.Bind,
 * while UpdateStatementDetailReceived changes only the received fields and the audit columns. Some
 * methods use the caller's DataBase and DbTransaction, and the rest pass null for both.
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
    /// 账单明细 (STATEMENT_DETAIL)
    /// </summary>
    public class StatementDetailDA : IStatementDetailDA
    {
        private const string SQL_SELECT = "SELECT SD.* FROM {0}STATEMENT_DETAIL SD";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are both set from LOCALTIMESTAMP on insert rather than
        /// bound from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}STATEMENT_DETAIL (BILLING_CREDENCE_ID, BILLING_OBJECT, BILLING_OBJECT_ID, COST_TYPE, CREATED_BY, CREATED_DATE, CREDENCE_TYPE, DUE_FROM_TO, LINE_ID, ORDER_ID, ORDER_LINE_ID, QTY, RECEIVABLE, RECEIVED_AMOUNT, RECEIVED_QTY, SKU_ID, SOURCE_TYPE, STATEMENT_ID, TYPE, UPDATED_BY, UPDATED_DATE, WH_ID) VALUES (@BILLING_CREDENCE_ID, @BILLING_OBJECT, @BILLING_OBJECT_ID, @COST_TYPE, @CREATED_BY, LOCALTIMESTAMP, @CREDENCE_TYPE, @DUE_FROM_TO, @LINE_ID, @ORDER_ID, @ORDER_LINE_ID, @QTY, @RECEIVABLE, @RECEIVED_AMOUNT, @RECEIVED_QTY, @SKU_ID, @SOURCE_TYPE, @STATEMENT_ID, @TYPE, @UPDATED_BY, LOCALTIMESTAMP, @WH_ID)";
        /// <summary>
        /// STATEMENT_ID and LINE_ID appear only in the WHERE, so a line stays in its statement.
        /// CREATED_BY and CREATED_DATE keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}STATEMENT_DETAIL SET BILLING_CREDENCE_ID = @BILLING_CREDENCE_ID, BILLING_OBJECT = @BILLING_OBJECT, BILLING_OBJECT_ID = @BILLING_OBJECT_ID, COST_TYPE = @COST_TYPE, CREDENCE_TYPE = @CREDENCE_TYPE, DUE_FROM_TO = @DUE_FROM_TO, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, QTY = @QTY, RECEIVABLE = @RECEIVABLE, RECEIVED_AMOUNT = @RECEIVED_AMOUNT, RECEIVED_QTY = @RECEIVED_QTY, SKU_ID = @SKU_ID, SOURCE_TYPE = @SOURCE_TYPE, TYPE = @TYPE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WH_ID = @WH_ID WHERE STATEMENT_ID = @STATEMENT_ID AND LINE_ID = @LINE_ID";

        public int DeleteStatementDetail(string statementID, List<string> ids, string whLoginID)
        {
            // The statement parameter goes into ps first. InList then gets the same list for the
            // line-ID parameters, and the array is taken only after that, so all of them are
            // bound.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("STATEMENT_ID", statementID) };
            // LINE_ID is compared in its text form through ::TEXT, so the string IDs in the list
            // match whatever the column's type. Only lines of the given statement are removed.
            string sql = string.Format("DELETE FROM {0}STATEMENT_DETAIL WHERE STATEMENT_ID = @STATEMENT_ID AND LINE_ID::TEXT IN {1}", whLoginID, DAHelper.InList(ids, ps, "LINE"));
            return DAHelper.Execute(null, null, sql, ps.ToArray());
        }

        public int DeleteStatementDetail(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID)
        {
            // Removes every line of the statement, whatever its LINE_ID, inside the caller's
            // transaction.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}STATEMENT_DETAIL WHERE STATEMENT_ID = @STATEMENT_ID", whLoginID), DAHelper.Param("STATEMENT_ID", statementID));
        }

        public DataSet GetAllStatementDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SD.STATEMENT_ID, SD.LINE_ID");
        }

        public StatementDetailInfo GetStatementDetailByID(string statementID, string lineID, string whLoginID)
        {
            return GetStatementDetailByID(null, null, statementID, lineID, whLoginID);
        }

        public StatementDetailInfo GetStatementDetailByID(DataBase dataBase, DbTransaction tran, string statementID, string lineID, string whLoginID)
        {
            // Uses the same ::TEXT comparison as the delete, which is why lineID is passed as a
            // string.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SD.STATEMENT_ID = @STATEMENT_ID AND SD.LINE_ID::TEXT = @LINE_ID";
            return DAHelper.First<StatementDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("STATEMENT_ID", statementID), DAHelper.Param("LINE_ID", lineID)));
        }

        public List<StatementDetailInfo> GetStatementDetailByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetStatementDetailByID(null, null, id, whLoginID, pubParasInfo);
        }

        public List<StatementDetailInfo> GetStatementDetailByID(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Ordering by LINE_ID returns the statement's lines in line order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SD.STATEMENT_ID = @STATEMENT_ID ORDER BY SD.LINE_ID";
            return DAHelper.ToList<StatementDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("STATEMENT_ID", statementID)));
        }

        public int InsertStatementDetail(DataBase dataBase, DbTransaction tran, StatementDetailInfo statementDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, statementDetailInfo));
        }

        public int UpdateStatementDetail(DataBase dataBase, DbTransaction tran, StatementDetailInfo statementDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, statementDetailInfo));
        }

        /// <summary>
        /// Sets the quantity and amount received of the line.
        /// </summary>
        public int UpdateStatementDetailReceived(StatementDetailInfo statementDetailInfo, string whLoginID)
        {
            // Only RECEIVED_QTY, RECEIVED_AMOUNT and the update audit pair change. QTY, RECEIVABLE
            // and all other columns stay as stored, and the row is found by STATEMENT_ID and
            // LINE_ID taken from the entity.
            string sql = string.Format("UPDATE {0}STATEMENT_DETAIL SET RECEIVED_QTY = @RECEIVED_QTY, RECEIVED_AMOUNT = @RECEIVED_AMOUNT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE STATEMENT_ID = @STATEMENT_ID AND LINE_ID = @LINE_ID", whLoginID);
            // Runs outside any caller transaction, passing null for both DataBase and
            // DbTransaction.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, statementDetailInfo));
        }
    }
}
