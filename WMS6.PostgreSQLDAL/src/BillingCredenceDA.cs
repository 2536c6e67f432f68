/*
 * Reads and writes BILLING_CREDENCE rows, with the table name prefixed by a whLoginID string.
 * Reads return the rows whole, by ID, by statement, filtered and paged, or summed per document and
 * billing object; the existence checks and the ID and WHERE lookups take the caller's DataBase and
 * transaction. Writes go through two private helpers under the caller's transaction. Insert
 * formats and binds one row for one prefix, and Update runs one UPDATE text once for each prefix
 * in dataBaseID.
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
    /// 计费凭证 (BILLING_CREDENCE): one charge of a document to a billing object; IS_STATEMENT is Y once a statement holds it.
    /// </summary>
    public class BillingCredenceDA : IBillingCredenceDA
    {
        private const string SQL_SELECT = "SELECT BC.* FROM {0}BILLING_CREDENCE BC";
        /// <summary>
        /// These keys must match each non-aggregated column of the select list in
        /// GetBillingCredenceGroupByQueryList, including the joined CREDENCE_TYPE || DOC_TYPE
        /// expression, or PostgreSQL rejects the query. A column added to one list needs the same
        /// change in the other.
        /// </summary>
        private const string SQL_GROUP_KEYS = "BC.CREDENCE_TYPE || BC.DOC_TYPE, BC.DOC_ID, BC.DUE_FROM_TO, BC.BILLING_OBJECT, BC.BILLING_OBJECT_ID, BC.BILLING_OBJECT_NAME, BC.COST_TYPE, BC.CHARGE_UNIT, BC.REMARK, BC.FIXED_RATE";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE take LOCALTIMESTAMP, the database's local time without
        /// time zone, instead of the entity's values. Every other column, IS_STATEMENT and
        /// STATEMENT_ID included, is bound from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BILLING_CREDENCE (ACCESSORIAL_CHARGES_ID, BILLING_AMOUNT, BILLING_CREDENCE_ID, BILLING_OBJECT, BILLING_OBJECT_ID, BILLING_OBJECT_NAME, CHARGE_MODE, CHARGE_UNIT, COST_TYPE, CREATED_BY, CREATED_DATE, CREDENCE_TYPE, DOC_ID, DOC_LINE_ID, DOC_TYPE, DUE_FROM_TO, EXTERNAL_DOC_ID, FIXED_RATE, GROSS_WEIGHT, IS_STATEMENT, NET_WEIGHT, OWNER_ID, PRINTED_DATE, QUANTITY, RATE_TYPE, REMARK, SKU_ID, STATEMENT_ID, TOTAL_GROSS_WEIGHT, TOTAL_NET_WEIGHT, TOTAL_VOLUME, UPDATED_BY, UPDATED_DATE, VOLUME, WH_ID) VALUES (@ACCESSORIAL_CHARGES_ID, @BILLING_AMOUNT, @BILLING_CREDENCE_ID, @BILLING_OBJECT, @BILLING_OBJECT_ID, @BILLING_OBJECT_NAME, @CHARGE_MODE, @CHARGE_UNIT, @COST_TYPE, @CREATED_BY, LOCALTIMESTAMP, @CREDENCE_TYPE, @DOC_ID, @DOC_LINE_ID, @DOC_TYPE, @DUE_FROM_TO, @EXTERNAL_DOC_ID, @FIXED_RATE, @GROSS_WEIGHT, @IS_STATEMENT, @NET_WEIGHT, @OWNER_ID, @PRINTED_DATE, @QUANTITY, @RATE_TYPE, @REMARK, @SKU_ID, @STATEMENT_ID, @TOTAL_GROSS_WEIGHT, @TOTAL_NET_WEIGHT, @TOTAL_VOLUME, @UPDATED_BY, LOCALTIMESTAMP, @VOLUME, @WH_ID)";

        public bool CheckBillingCredenceByTypeAndID(DataBase dataBase, DbTransaction tran, string docType, string docID, string credenceType, string whLoginID)
        {
            // A document can carry credences of several types. This query only asks whether one of
            // the given credence type exists for that document type and ID.
            string sql = string.Format("SELECT 1 FROM {0}BILLING_CREDENCE WHERE DOC_TYPE = @DOC_TYPE AND DOC_ID = @DOC_ID AND CREDENCE_TYPE = @CREDENCE_TYPE", whLoginID);
            return DAHelper.Exists(dataBase, tran, sql, DAHelper.Param("DOC_TYPE", docType), DAHelper.Param("DOC_ID", docID), DAHelper.Param("CREDENCE_TYPE", credenceType));
        }

        public bool CheckBillingCredenceStatementByTypeAndID(DataBase dataBase, DbTransaction tran, string billingObjectID, string credenceType, string docID, string isStatement, string docType, string whLoginID)
        {
            // A NULL IS_STATEMENT counts as N, so asking for N also finds rows that were never put
            // into a statement.
            string sql = string.Format("SELECT 1 FROM {0}BILLING_CREDENCE WHERE BILLING_OBJECT_ID = @BILLING_OBJECT_ID AND CREDENCE_TYPE = @CREDENCE_TYPE AND DOC_ID = @DOC_ID "
                + "AND COALESCE(IS_STATEMENT, 'N') = @IS_STATEMENT AND COALESCE(DOC_TYPE, '') = COALESCE(CAST(@DOC_TYPE AS VARCHAR), '')", whLoginID);
            return DAHelper.Exists(dataBase, tran, sql, DAHelper.Param("BILLING_OBJECT_ID", billingObjectID), DAHelper.Param("CREDENCE_TYPE", credenceType),
                DAHelper.Param("DOC_ID", docID), DAHelper.Param("IS_STATEMENT", isStatement), DAHelper.Param("DOC_TYPE", docType));
        }

        public DataSet GetAllBillingCredence(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY BC.BILLING_CREDENCE_ID");
        }

        public BillingCredenceInfo GetBillingCredenceByID(DataBase dataBase, DbTransaction tran, string billingCredenceID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE BC.BILLING_CREDENCE_ID = @BILLING_CREDENCE_ID";
            return DAHelper.First<BillingCredenceInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("BILLING_CREDENCE_ID", billingCredenceID)));
        }

        public DataSet GetBillingCredenceByQueryList(List<string> sqlParamList, BillingCredenceQueryEntity billingCredenceQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlParamList), billingCredenceQueryEntity, "BC.BILLING_CREDENCE_ID"));
        }

        public DataSet GetBillingCredenceByStatementID(string statementID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE BC.STATEMENT_ID = @STATEMENT_ID ORDER BY BC.BILLING_CREDENCE_ID";
            return DAHelper.Query(sql, DAHelper.Param("STATEMENT_ID", statementID));
        }

        /// <summary>
        /// The credences summed by document, billing object, cost and rate; CREDENCE_TYPE is credence type and
        /// document type joined, as UpdateBillingCredencePrintDate matches it.
        /// </summary>
        public DataSet GetBillingCredenceGroupByQueryList(List<string> sqlParamList, BillingCredenceQueryEntity billingCredenceQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Rows with the same key are merged. For example, two credences for one document and
            // cost with quantities 3 and 5 give one row with QUANTITY 8, BILLING_AMOUNT equal to
            // the sum of both amounts, and the latest PRINTED_DATE. In PostgreSQL, || yields NULL
            // when either side is NULL, so a row without DOC_TYPE gets a NULL CREDENCE_TYPE.
            string sql = "SELECT BC.CREDENCE_TYPE || BC.DOC_TYPE AS CREDENCE_TYPE, BC.DOC_ID, BC.DUE_FROM_TO, BC.BILLING_OBJECT, BC.BILLING_OBJECT_ID, BC.BILLING_OBJECT_NAME, BC.COST_TYPE, BC.CHARGE_UNIT, BC.REMARK, BC.FIXED_RATE, "
                + "SUM(BC.QUANTITY) AS QUANTITY, SUM(BC.BILLING_AMOUNT) AS BILLING_AMOUNT, MAX(BC.PRINTED_DATE) AS PRINTED_DATE FROM {0}BILLING_CREDENCE BC";
            // The filter comes before GROUP BY, so the conditions apply to single credences, not
            // to the sums.
            sql = string.Format(sql, whLoginID) + DAHelper.Where(sqlParamList) + " GROUP BY " + SQL_GROUP_KEYS;
            return DAHelper.Query(DAHelper.Page(sql, billingCredenceQueryEntity, "BC.DOC_ID, CREDENCE_TYPE"));
        }

        /// <summary>
        /// The credences that are not in a statement yet (IsStatement) and match the non-empty fields of the condition.
        /// </summary>
        public List<BillingCredenceInfo> GetBillingCredenceListByCondition(BillingCredenceInfo billingCredenceInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            List<string> where = new List<string>();
            List<DbParameter> ps = new List<DbParameter>();
            // columns and values are paired by index. A filter is added only for a non-empty
            // value, and its parameter takes the column's name. A new field needs an entry in both
            // arrays at the same position.
            string[] columns = { "CREDENCE_TYPE", "BILLING_OBJECT", "BILLING_OBJECT_ID", "DUE_FROM_TO", "COST_TYPE", "DOC_ID", "STATEMENT_ID" };
            string[] values = { billingCredenceInfo.CredenceType, billingCredenceInfo.BillingObject, billingCredenceInfo.BillingObjectID, billingCredenceInfo.DueFromTo,
                billingCredenceInfo.CostType, billingCredenceInfo.DocID, billingCredenceInfo.StatementID };
            for (int i = 0; i < columns.Length; i++)
            {
                if (!string.IsNullOrEmpty(values[i]))
                {
                    where.Add("BC." + columns[i] + " = @" + columns[i]);
                    ps.Add(DAHelper.Param(columns[i], values[i]));
                }
            }
            // IsStatement is handled on its own because of the COALESCE. IsStatement N matches
            // rows whose IS_STATEMENT is N or NULL, while Y matches only Y.
            if (!string.IsNullOrEmpty(billingCredenceInfo.IsStatement))
            {
                where.Add("COALESCE(BC.IS_STATEMENT, 'N') = @IS_STATEMENT");
                ps.Add(DAHelper.Param("IS_STATEMENT", billingCredenceInfo.IsStatement));
            }
            string sql = string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(where) + " ORDER BY BC.BILLING_CREDENCE_ID";
            return DAHelper.ToList<BillingCredenceInfo>(DAHelper.Query(sql, ps.ToArray()));
        }

        /// <summary>
        /// The credences that the caller's WHERE clause selects.
        /// </summary>
        public List<BillingCredenceInfo> GetBillingCredenceListByWhere(DataBase dataBase, DbTransaction tran, string sqlParam, string whLoginID, PubParasInfo pubParasInfo)
        {
            // sqlParam goes right after the table alias and before ORDER BY, so it must be text
            // that is valid there, such as a WHERE clause on BC columns, or empty.
            string sql = string.Format(SQL_SELECT, whLoginID) + " " + sqlParam;
            return DAHelper.ToList<BillingCredenceInfo>(DAHelper.Query(dataBase, tran, sql + " ORDER BY BC.BILLING_CREDENCE_ID"));
        }

        public int InsertBillingCredence(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID)
        {
            int count = 0;
            // The same credence, with the same BILLING_CREDENCE_ID, is inserted once for each
            // prefix in dataBaseID. An empty list inserts nothing and returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                count += Insert(dataBase, tran, billingCredenceInfo, whLoginID);
            }
            return count;
        }

        public int InsertBillingCredence(DataBase dataBase, DbTransaction tran, List<BillingCredenceInfo> billingCredenceInfos, string whLoginID)
        {
            int count = 0;
            // Each credence is inserted under the one prefix in list order, and the result sums
            // what each Insert returns.
            foreach (BillingCredenceInfo info in billingCredenceInfos)
            {
                count += Insert(dataBase, tran, info, whLoginID);
            }
            return count;
        }

        public int UpdateBillingCredenceByPrint(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID)
        {
            // PRINTED_DATE and UPDATED_BY are bound from the entity, while UPDATED_DATE comes from
            // the database clock.
            return Update(dataBase, tran, "UPDATE {0}BILLING_CREDENCE SET PRINTED_DATE = @PRINTED_DATE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE BILLING_CREDENCE_ID = @BILLING_CREDENCE_ID", billingCredenceInfo, dataBaseID);
        }

        public int UpdateBillingCredenceByStatement(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID)
        {
            // IS_STATEMENT and STATEMENT_ID come from the entity and link the credence to its
            // statement.
            return Update(dataBase, tran, "UPDATE {0}BILLING_CREDENCE SET IS_STATEMENT = @IS_STATEMENT, STATEMENT_ID = @STATEMENT_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE BILLING_CREDENCE_ID = @BILLING_CREDENCE_ID", billingCredenceInfo, dataBaseID);
        }

        private static int Insert(DataBase dataBase, DbTransaction tran, BillingCredenceInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Bind receives the SQL after whLoginID has been inserted, so the parameters are built
            // from the exact text that runs.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        private static int Update(DataBase dataBase, DbTransaction tran, string sqlFormat, BillingCredenceInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The prefix changes the SQL text, so the UPDATE is formatted and bound again for
                // each prefix. The total sums what Execute returns for each one.
                string sql = string.Format(sqlFormat, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
