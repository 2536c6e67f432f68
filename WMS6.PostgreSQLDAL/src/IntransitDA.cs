/*
 * Reads and writes INTRANSIT rows, and the schema prefix each statement is formatted with decides
 * which warehouse database it touches. Inserts, updates and deletes that take a list of schemas
 * repeat the same statement once in each, so every listed warehouse keeps its own copy of the
 * transfer. Reads, the existence check, the order-based delete and the status and receipt updates
 * use a single schema; reads that take a list use its first entry. The GetIntransitByID overload
 * that is given a warehouse name first looks up that warehouse's schema in sysadm.DB_CONFIG.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 在途单 (INTRANSIT): a transfer order on its way from one warehouse to another.
    /// </summary>
    public class IntransitDA : IIntransitDA
    {
        private const string COLS = "WH_ID, INTRANSIT_ID, SRC_WH_DB_ID, DEST_WH_DB_ID, OWNER_ID, ORDER_ID, RECEIPT_ID, ORDER_DATE, ACTUAL_SHIP_DATE, EXPECTED_RECEIPT_DATE, STATUS, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, REMARK, IS_ACTIVE, CREATED_BY, UPDATED_BY";
        private const string SQL_SELECT = "SELECT IT.* FROM {0}INTRANSIT IT";
        private static readonly string SQL_INSERT = "INSERT INTO {0}INTRANSIT (" + COLS + ") VALUES (@" + COLS.Replace(", ", ", @") + ")";
        private static readonly string SQL_UPDATE = "UPDATE {0}INTRANSIT SET " + Regex.Replace(COLS.Replace("CREATED_BY, ", ""), @"\w+", "$0 = @$0") + ", UPDATED_DATE = LOCALTIMESTAMP WHERE INTRANSIT_ID = @INTRANSIT_ID";

        /// <summary>
        /// Formats the statement with each schema in turn, binds the entity's values to that text's
        /// parameters and adds up the affected rows. Two schemas with one row each give 2; an empty
        /// list runs nothing and gives 0.
        /// </summary>
        private static int ExecuteAll(DataBase dataBase, DbTransaction tran, string sql, object entity, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, entity));
            }
            return count;
        }

        private static void SetColumn(DataBase dataBase, DbTransaction tran, string column, string intransitID, string value, string updatedBy, string whLoginID)
        {
            // The column name is formatted into the text rather than bound, so callers pass only
            // fixed names such as STATUS. The value, the user and the ID are bound as parameters.
            string sql = string.Format("UPDATE {0}INTRANSIT SET {1} = @VALUE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE INTRANSIT_ID = @INTRANSIT_ID", whLoginID, column);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("VALUE", value), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("INTRANSIT_ID", intransitID));
        }

        public bool CheckIntransitIDUnique(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID)
        {
            // True when a transfer with this ID already exists in the schema.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}INTRANSIT WHERE INTRANSIT_ID = @INTRANSIT_ID", whLoginID), DAHelper.Param("INTRANSIT_ID", intransitID));
        }

        public void DeleteIntransit(DataBase dataBase, DbTransaction tran, List<string> intransitIDs, List<string> dataBaseID)
        {
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list is made for each schema, so the array passed holds only the
                // parameters InList added for this statement.
                List<DbParameter> ps = new List<DbParameter>();
                DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INTRANSIT WHERE INTRANSIT_ID IN {1}", whLoginID, DAHelper.InList(intransitIDs, ps, "ID")), ps.ToArray());
            }
        }

        public void DeleteIntransitByOrderID(DataBase dataBase, DbTransaction tran, List<string> orderID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INTRANSIT WHERE ORDER_ID IN {1}", whLoginID, DAHelper.InList(orderID, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllIntransit(List<string> dataBaseID)
        {
            // Only the first schema is read, and an empty list throws ArgumentOutOfRangeException.
            return DAHelper.Query(string.Format(SQL_SELECT, dataBaseID[0]) + " ORDER BY IT.INTRANSIT_ID");
        }

        /// <summary>
        /// The transfer as the source warehouse (srcDbID, a warehouse name) holds it; the caller's first
        /// warehouse when the name has no schema.
        /// </summary>
        public IntransitInfo GetIntransitByID(string intransitID, string whLoginID, List<string> dataBaseID)
        {
            // Matches the name against either WH_DB_NAME or WH_DB_ID without a transaction, and
            // LIMIT 1 takes a single row if several match.
            object schema = DAHelper.Scalar(null, null, "SELECT DB_LOGIN_ID FROM sysadm.DB_CONFIG WHERE WH_DB_NAME = @NAME OR WH_DB_ID = @NAME LIMIT 1", DAHelper.Param("NAME", whLoginID));
            // The trailing dot added to DB_LOGIN_ID is what the table prefix needs: a login of wh1
            // reads wh1.INTRANSIT.
            return GetIntransitByID(null, null, intransitID, schema == null ? dataBaseID[0] : schema + ".");
        }

        public IntransitInfo GetIntransitByID(DataBase dataBase, DbTransaction tran, string intransitID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IT.INTRANSIT_ID = @INTRANSIT_ID";
            return DAHelper.First<IntransitInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INTRANSIT_ID", intransitID)));
        }

        public IntransitInfo GetIntransitByID(string intransitID, string whLoginID)
        {
            return GetIntransitByID(null, null, intransitID, whLoginID);
        }

        public IntransitInfo GetIntransitByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            // There is no ORDER BY, so when several transfers share the order, which one First
            // returns is not fixed.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IT.ORDER_ID = @ORDER_ID";
            return DAHelper.First<IntransitInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public DataSet GetIntransitByQueryList(List<string> conditionList, IntransitQueryEntity query, List<string> dataBaseID)
        {
            // Wrapping the select as temp lets the caller's conditions and the paging order name
            // columns as temp.X. Only the first schema is searched.
            string sql = string.Format("SELECT temp.* FROM (" + SQL_SELECT + ") temp", dataBaseID[0]) + DAHelper.Where(conditionList);
            // Sorts descending by INTRANSIT_ID as text, so T9 comes before T10.
            return DAHelper.Query(DAHelper.Page(sql, query, "temp.INTRANSIT_ID DESC"));
        }

        public void InsertIntransit(DataBase dataBase, DbTransaction tran, IntransitInfo intransitInfo, List<string> dataBaseID)
        {
            // Runs in every listed schema, so each warehouse holds the same row.
            ExecuteAll(dataBase, tran, SQL_INSERT, intransitInfo, dataBaseID);
        }

        public int UpdateIntransit(IntransitInfo intransitInfo, List<string> dataBaseID)
        {
            return ExecuteAll(null, null, SQL_UPDATE, intransitInfo, dataBaseID);
        }

        public int UpdateIntransit(DataBase dataBase, DbTransaction tran, IntransitInfo intransitInfo, List<string> dataBaseID)
        {
            return ExecuteAll(dataBase, tran, SQL_UPDATE, intransitInfo, dataBaseID);
        }

        public void UpdateIntransitStatus(DataBase dataBase, DbTransaction tran, string intransitID, string intransitInfoStatus, string updatedBy, string whLoginID)
        {
            // Only STATUS, UPDATED_BY and UPDATED_DATE change, and only in the one schema given.
            SetColumn(dataBase, tran, "STATUS", intransitID, intransitInfoStatus, updatedBy, whLoginID);
        }

        public void UpdateReceiptIDByIntransitID(DataBase dataBase, DbTransaction tran, string intransitID, string receiptIDValue, string updatedBy, string whLoginID)
        {
            SetColumn(dataBase, tran, "RECEIPT_ID", intransitID, receiptIDValue, updatedBy, whLoginID);
        }
    }
}
