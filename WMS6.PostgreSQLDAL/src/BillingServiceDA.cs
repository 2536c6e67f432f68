/*
 * Keeps BILLING_SERVICE rows, each an ID with an active flag and audit columns, under a whLoginID
 * table prefix. Reads list, page or fetch by ID, and the ID fetch without a database forwards
 * nulls to the overload that takes the caller's DataBase and transaction. Writes run in the
 * caller's transaction, and the delete removes all given IDs with one statement.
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
    /// 计费服务 (BILLING_SERVICE)
    /// </summary>
    public class BillingServiceDA : IBillingServiceDA
    {
        private const string SQL_SELECT = "SELECT BILLING_SERVICE.* FROM {0}BILLING_SERVICE BILLING_SERVICE";
        /// <summary>
        /// A null IS_ACTIVE is stored as Y, so a new service is active unless the entity says
        /// otherwise.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BILLING_SERVICE (BILLING_SERVICE_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, IS_ACTIVE) VALUES (@BILLING_SERVICE_ID, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// COALESCE keeps the stored IS_ACTIVE when the entity's value is null. UPDATED_BY and
        /// UPDATED_DATE change on every update.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BILLING_SERVICE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE BILLING_SERVICE_ID = @BILLING_SERVICE_ID";

        public int DeleteBillingService(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList receives ps while the SQL is built, so ps holds the ID parameters
            // before ToArray passes them to Execute. These two lines must stay in this order.
            string sql = string.Format("DELETE FROM {0}BILLING_SERVICE WHERE BILLING_SERVICE_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllBillingService(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY BILLING_SERVICE.BILLING_SERVICE_ID");
        }

        public BillingServiceInfo GetBillingServiceByID(string id, string whLoginID)
        {
            return GetBillingServiceByID(null, null, id, whLoginID);
        }

        public BillingServiceInfo GetBillingServiceByID(DataBase dataBase, DbTransaction tran, string billingServiceID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE BILLING_SERVICE.BILLING_SERVICE_ID = @BILLING_SERVICE_ID";
            return DAHelper.First<BillingServiceInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("BILLING_SERVICE_ID", billingServiceID)));
        }

        public DataSet GetBillingServiceByQueryList(List<string> sqlWhere, BillingServiceQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "BILLING_SERVICE.BILLING_SERVICE_ID"));
        }

        public int InsertBillingService(DataBase dataBase, DbTransaction tran, BillingServiceInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        public int UpdateBillingService(DataBase dataBase, DbTransaction tran, BillingServiceInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }
    }
}
