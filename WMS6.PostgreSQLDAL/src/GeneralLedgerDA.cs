/*
 * Maintains GENERAL_LEDGER rows keyed by GENERAL_LEDGER_ID, with whLoginID pasted in front of the
 * table name. Inserts and updates bind the entity to fixed SQL templates through DAHelper.Bind and
 * stamp dates with the database's LOCALTIMESTAMP. Writes, the ID check and one lookup overload run
 * on the caller's database and transaction. The two-argument lookup passes null for both.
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
    /// 总账 (GENERAL_LEDGER)
    /// </summary>
    public class GeneralLedgerDA : IGeneralLedgerDA
    {
        private const string SQL_SELECT = "SELECT GENERAL_LEDGER.* FROM {0}GENERAL_LEDGER GENERAL_LEDGER";
        /// <summary>
        /// Both dates are always LOCALTIMESTAMP, whatever the entity holds, and a null IS_ACTIVE is
        /// stored as 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}GENERAL_LEDGER (CREATED_BY, CREATED_DATE, GENERAL_LEDGER_ID, UPDATED_BY, UPDATED_DATE, GENERAL_LEDGER_NAME, IS_ACTIVE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @GENERAL_LEDGER_ID, @UPDATED_BY, LOCALTIMESTAMP, @GENERAL_LEDGER_NAME, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored flag, but GENERAL_LEDGER_NAME is written as given,
        /// null included. The key column is only used to find the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}GENERAL_LEDGER SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, GENERAL_LEDGER_NAME = @GENERAL_LEDGER_NAME, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID";

        public bool CheckGeneralLedgerIDUnique(DataBase dataBase, DbTransaction tran, string generalLedgerID, string whLoginID)
        {
            // Returns DAHelper.Exists for any row with this ID, within the caller's database and
            // transaction.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}GENERAL_LEDGER WHERE GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID", whLoginID), DAHelper.Param("GENERAL_LEDGER_ID", generalLedgerID));
        }

        public int DeleteGeneralLedger(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList builds the IN list from ids and appends its parameters, named from
            // the "ID" prefix, to ps. ps is then passed to Execute, and the method returns
            // Execute's count.
            string sql = string.Format("DELETE FROM {0}GENERAL_LEDGER WHERE GENERAL_LEDGER_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllGeneralLedger(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY GENERAL_LEDGER.GENERAL_LEDGER_ID");
        }

        public GeneralLedgerInfo GetGeneralLedgerByID(string id, string whLoginID)
        {
            // Passes null database and transaction to the full overload.
            return GetGeneralLedgerByID(null, null, id, whLoginID);
        }

        public GeneralLedgerInfo GetGeneralLedgerByID(DataBase dataBase, DbTransaction tran, string generalLedgerID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE GENERAL_LEDGER.GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID";
            return DAHelper.First<GeneralLedgerInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("GENERAL_LEDGER_ID", generalLedgerID)));
        }

        public DataSet GetGeneralLedgerByQueryList(List<string> sqlWhere, GeneralLedgerQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "GENERAL_LEDGER.GENERAL_LEDGER_ID"));
        }

        public int InsertGeneralLedger(DataBase dataBase, DbTransaction tran, GeneralLedgerInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // The entity is bound against the formatted SQL, whose @ names match the entity's
            // columns.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        public int UpdateGeneralLedger(DataBase dataBase, DbTransaction tran, GeneralLedgerInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }
    }
}
