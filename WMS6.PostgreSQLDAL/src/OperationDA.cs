/*
 * Reads and writes OPERATION rows, with whLoginID put in front of the table name as its prefix.
 * Reads take one prefix. Inserts, updates and deletes take a list of prefixes and run the same
 * statement once per prefix through DAHelper, adding up the counts it reports. One call can
 * therefore write the row into several prefixed tables with the caller's DataBase and transaction.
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
    /// 操作 (OPERATION): the operations that roles are granted.
    /// </summary>
    public class OperationDA : IOperationDA
    {
        private const string SQL_SELECT = "SELECT O.* FROM {0}OPERATION O";

        /// <summary>
        /// True when a row with this OPERATION_ID already exists under the prefix.
        /// </summary>
        public bool CheckOperationIDUnique(DataBase dataBase, DbTransaction tran, string operationID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}OPERATION WHERE OPERATION_ID = @ID", whLoginID), DAHelper.Param("ID", operationID));
        }

        /// <summary>
        /// Each prefix gets a new parameter list, which DAHelper.InList fills for the IN fragment
        /// it returns. Example: IDs {a, b} and two prefixes run two DELETEs; if each removes 2
        /// rows, the result is 4.
        /// </summary>
        public int DeleteOperation(DataBase dataBase, DbTransaction tran, List<string> IDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}OPERATION WHERE OPERATION_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllOperation(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY O.OPERATION_ID");
        }

        public OperationInfo GetOperationByID(string operationID, string whLoginID)
        {
            return GetOperationByID(null, null, operationID, whLoginID);
        }

        public OperationInfo GetOperationByID(DataBase dataBase, DbTransaction tran, string operationID, string whLoginID)
        {
            // DAHelper.First maps the first row found to an OperationInfo.
            return DAHelper.First<OperationInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE O.OPERATION_ID = @ID", DAHelper.Param("ID", operationID)));
        }

        public DataSet GetOperationByQueryList(List<string> sqlWhere, OperationQueryEntity operationQuery, string whLoginID)
        {
            // DAHelper.Where joins the caller's WHERE fragments, and the result is paged by the
            // query entity with OPERATION_ID as the sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), operationQuery, "O.OPERATION_ID"));
        }

        public int InsertOperation(DataBase dataBase, DbTransaction tran, OperationInfo operationInfo, List<string> dataBaseID)
        {
            // IS_ACTIVE falls back to 'Y' and both dates to the database's LOCALTIMESTAMP when the
            // entity leaves them null.
            return ForEach(dataBase, tran, "INSERT INTO {0}OPERATION (WH_ID, OPERATION_ID, DESCR, OPERATION_TYPE, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@WH_ID, @OPERATION_ID, @DESCR, @OPERATION_TYPE, COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))", operationInfo, dataBaseID);
        }

        public int UpdateOperation(DataBase dataBase, DbTransaction tran, OperationInfo operationInfo, List<string> dataBaseID)
        {
            // A null IS_ACTIVE keeps the stored value, while DESCR and OPERATION_TYPE are always
            // overwritten, even with null.
            return ForEach(dataBase, tran, "UPDATE {0}OPERATION SET DESCR = @DESCR, OPERATION_TYPE = @OPERATION_TYPE, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, "
                + "UPDATED_DATE = @UPDATED_DATE WHERE OPERATION_ID = @OPERATION_ID", operationInfo, dataBaseID);
        }

        /// <summary>
        /// Formats the statement with each prefix and binds the entity's fields to the statement's
        /// @ names. With an empty prefix list nothing runs and 0 is returned.
        /// </summary>
        private static int ForEach(DataBase dataBase, DbTransaction tran, string sql, OperationInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
