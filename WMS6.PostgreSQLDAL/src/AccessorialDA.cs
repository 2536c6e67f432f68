/*
 * Keeps the accessorial code table: an existence check, a full list, a lookup by ID, a paged
 * search, and insert, update and delete, each formatting whLoginID in front of the table name.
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
    /// 附加费用代码 (ACCESSORIAL)
    /// </summary>
    public class AccessorialDA : IAccessorialDA
    {
        private const string SQL_SELECT = "SELECT ACCESSORIAL.* FROM {0}ACCESSORIAL ACCESSORIAL";
        /// <summary>
        /// A null IS_ACTIVE is stored as 'Y', and both date columns take LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ACCESSORIAL (ACCESSORIAL_ID, CREATED_BY, CREATED_DATE, GENERAL_LEDGER_ID, OWNER_ID, UPDATED_BY, UPDATED_DATE, BILLING_SERVICE_ID, IS_ACTIVE) VALUES (@ACCESSORIAL_ID, @CREATED_BY, LOCALTIMESTAMP, @GENERAL_LEDGER_ID, @OWNER_ID, @UPDATED_BY, LOCALTIMESTAMP, @BILLING_SERVICE_ID, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// ACCESSORIAL_ID is the key and is not changed. A null IS_ACTIVE keeps the stored value
        /// instead of clearing it.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ACCESSORIAL SET GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID, OWNER_ID = @OWNER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, BILLING_SERVICE_ID = @BILLING_SERVICE_ID, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE ACCESSORIAL_ID = @ACCESSORIAL_ID";

        /// <summary>
        /// Returns true when a row with this ID exists, so true means the ID is already taken, not
        /// that it is unique.
        /// </summary>
        public bool CheckAccessorialIDUnique(DataBase dataBase, DbTransaction tran, string accessorialID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}ACCESSORIAL WHERE ACCESSORIAL_ID = @ACCESSORIAL_ID", whLoginID), DAHelper.Param("ACCESSORIAL_ID", accessorialID));
        }

        public int DeleteAccessorial(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList puts one parameter per ID into ps while returning the list text, so ps is
            // read only after it.
            string sql = string.Format("DELETE FROM {0}ACCESSORIAL WHERE ACCESSORIAL_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllAccessorial(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ACCESSORIAL.ACCESSORIAL_ID");
        }

        public AccessorialInfo GetAccessorialByID(string id, string whLoginID)
        {
            // Passes null dataBase and tran to the overload below, so the lookup runs outside any
            // transaction.
            return GetAccessorialByID(null, null, id, whLoginID);
        }

        public AccessorialInfo GetAccessorialByID(DataBase dataBase, DbTransaction tran, string accessorialID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ACCESSORIAL.ACCESSORIAL_ID = @ACCESSORIAL_ID";
            return DAHelper.First<AccessorialInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ACCESSORIAL_ID", accessorialID)));
        }

        public DataSet GetAccessorialByQueryList(List<string> sqlWhere, AccessorialQueryEntity queryEntity, string whLoginID)
        {
            // Pages the selection sorted by ACCESSORIAL_ID, with DAHelper.Where turning the
            // fragments into the WHERE part.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "ACCESSORIAL.ACCESSORIAL_ID"));
        }

        public int InsertAccessorial(DataBase dataBase, DbTransaction tran, AccessorialInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        public int UpdateAccessorial(DataBase dataBase, DbTransaction tran, AccessorialInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }
    }
}
