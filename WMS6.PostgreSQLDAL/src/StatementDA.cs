/*
 * Reads and writes rows of the STATEMENT table, with the whLoginID argument placed directly in
 * front of the table name through string.Format. Each lookup or write is a SQL string handed to
 * DAHelper with named parameters. Inserts and updates let DAHelper.Bind take those parameters from
 * the StatementInfo for the names used in the SQL. Methods that take a DataBase and DbTransaction
 * pass them on so the caller can group writes, and the shorter GetStatementByID overload passes
 * null for both.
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
    /// 账单 (STATEMENT)
    /// </summary>
    public class StatementDA : IStatementDA
    {
        /// <summary>
        /// Shared base select. The alias S is what the ORDER BY, the WHERE clauses and the caller's
        /// conditions below refer to.
        /// </summary>
        private const string SQL_SELECT = "SELECT S.* FROM {0}STATEMENT S";
        /// <summary>
        /// UPDATED_DATE comes from the database clock through LOCALTIMESTAMP, not from the entity,
        /// and CREATED_DATE is not in the column list.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}STATEMENT (ACCESSORIAL, BILLING_OBJECT, BILLING_OBJECT_ID, CREATED_BY, END_TIME, IN_BOUND, INVENTORY, INVOICE_AMOUNT, OUT_BOUND, OWNER_ID, PAY_AMOUNT, PAYMENT_DATE, STATEMENT_ID, STATUS, TOTAL_AMOUNT, UPDATED_BY, UPDATED_DATE, DUE_FROM_TO) VALUES (@ACCESSORIAL, @BILLING_OBJECT, @BILLING_OBJECT_ID, @CREATED_BY, @END_TIME, @IN_BOUND, @INVENTORY, @INVOICE_AMOUNT, @OUT_BOUND, @OWNER_ID, @PAY_AMOUNT, @PAYMENT_DATE, @STATEMENT_ID, @STATUS, @TOTAL_AMOUNT, @UPDATED_BY, LOCALTIMESTAMP, @DUE_FROM_TO)";
        /// <summary>
        /// STATEMENT_ID appears only in the WHERE, so an update never changes the key, and
        /// CREATED_BY keeps its inserted value.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}STATEMENT SET ACCESSORIAL = @ACCESSORIAL, BILLING_OBJECT = @BILLING_OBJECT, BILLING_OBJECT_ID = @BILLING_OBJECT_ID, END_TIME = @END_TIME, IN_BOUND = @IN_BOUND, INVENTORY = @INVENTORY, INVOICE_AMOUNT = @INVOICE_AMOUNT, OUT_BOUND = @OUT_BOUND, OWNER_ID = @OWNER_ID, PAY_AMOUNT = @PAY_AMOUNT, PAYMENT_DATE = @PAYMENT_DATE, STATUS = @STATUS, TOTAL_AMOUNT = @TOTAL_AMOUNT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DUE_FROM_TO = @DUE_FROM_TO WHERE STATEMENT_ID = @STATEMENT_ID";

        public bool CheckStatementIDUnique(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID)
        {
            // Returns true when a statement with this ID already exists, so a caller choosing a
            // new ID needs false.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}STATEMENT WHERE STATEMENT_ID = @STATEMENT_ID", whLoginID), DAHelper.Param("STATEMENT_ID", statementID));
        }

        public int DeleteStatement(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList receives ps while producing the IN clause, and ps is turned into an array
            // only afterwards, so the ID parameters are bound with the delete.
            string sql = string.Format("DELETE FROM {0}STATEMENT WHERE STATEMENT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllStatement(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY S.STATEMENT_ID");
        }

        public StatementInfo GetStatementByID(string id, string whLoginID)
        {
            return GetStatementByID(null, null, id, whLoginID);
        }

        public StatementInfo GetStatementByID(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE S.STATEMENT_ID = @STATEMENT_ID";
            return DAHelper.First<StatementInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("STATEMENT_ID", statementID)));
        }

        public DataSet GetStatementByQueryList(List<string> conditionList, StatementQueryEntity statementQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The caller's conditions follow the alias S directly, and DAHelper.Page is given
            // S.STATEMENT_ID, the same key GetAllStatement orders by.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(conditionList), statementQueryEntity, "S.STATEMENT_ID"));
        }

        public int InsertStatement(DataBase dataBase, DbTransaction tran, StatementInfo statementInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, statementInfo));
        }

        public int UpdateStatement(DataBase dataBase, DbTransaction tran, StatementInfo statementInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, statementInfo));
        }
    }
}
