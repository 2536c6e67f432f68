/*
 * Keeps the list of warehouse databases in the shared DB_CONFIG table. That table sits under the
 * global table prefix instead of a warehouse prefix, so no statement here takes {0}. Statements
 * run on their own connection, except the lookup that accepts a DataBase and transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 仓库数据库配置 (sysadm.DB_CONFIG): one row per warehouse schema.
    /// </summary>
    public class DbConfigDA : IDbConfigDA
    {
        private const string SQL_SELECT = "SELECT DB_CONFIG.* FROM " + ConstUtils.CONST_GLOBAL_TABLE + "DB_CONFIG DB_CONFIG";
        /// <summary>
        /// When the entity's WH_DB_ID is 0 or null, the new ID is one more than the largest
        /// all-digit WH_DB_ID, or 1 when there is none: with IDs 1, 2 and X it is 3. The aggregate
        /// yields one row even from an empty table, so exactly one row is inserted. IS_GLOBAL and
        /// IS_DEFAULT default to N.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO " + ConstUtils.CONST_GLOBAL_TABLE + "DB_CONFIG (WH_DB_ID, WH_DB_NAME, WH_DB_DESC, DB_LOGIN_ID, DB_LOGIN_PASSWD, IS_GLOBAL, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "SELECT CAST(COALESCE(NULLIF(@WH_DB_ID, 0), MAX(CASE WHEN WH_DB_ID ~ '^[0-9]+$' THEN CAST(WH_DB_ID AS INTEGER) END) + 1, 1) AS VARCHAR), @WH_DB_NAME, @WH_DB_DESC, @DB_LOGIN_ID, @DB_LOGIN_PASSWD, COALESCE(@IS_GLOBAL, 'N'), COALESCE(@IS_DEFAULT, 'N'), @CREATED_BY, @CREATED_DATE, @UPDATED_BY, @UPDATED_DATE FROM " + ConstUtils.CONST_GLOBAL_TABLE + "DB_CONFIG";
        /// <summary>
        /// Null flags keep their stored values; the cast lets the entity's ID be compared with the
        /// text column.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE " + ConstUtils.CONST_GLOBAL_TABLE + "DB_CONFIG SET WH_DB_NAME = @WH_DB_NAME, WH_DB_DESC = @WH_DB_DESC, DB_LOGIN_ID = @DB_LOGIN_ID, DB_LOGIN_PASSWD = @DB_LOGIN_PASSWD, "
            + "IS_GLOBAL = COALESCE(@IS_GLOBAL, IS_GLOBAL), IS_DEFAULT = COALESCE(@IS_DEFAULT, IS_DEFAULT), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE WHERE WH_DB_ID = CAST(@WH_DB_ID AS VARCHAR)";

        /// <summary>
        /// Deletes by warehouse name (the ID the screens list and the BLL reports back).
        /// </summary>
        public int DeleteDbConfig(List<string> IDS)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList gives "IN (@ID0, @ID1 ...)" and adds one parameter for each name.
            string sql = "DELETE FROM " + ConstUtils.CONST_GLOBAL_TABLE + "DB_CONFIG WHERE WH_DB_NAME IN " + DAHelper.InList(IDS, ps, "ID");
            return DAHelper.Execute(null, null, sql, ps.ToArray());
        }

        public DataSet GetAllDbConfig()
        {
            return DAHelper.Query(SQL_SELECT + " ORDER BY DB_CONFIG.WH_DB_ID");
        }

        public DbConfigInfo GetDbConfigByDbLoginID(string id)
        {
            return DAHelper.First<DbConfigInfo>(DAHelper.Query(SQL_SELECT + " WHERE DB_CONFIG.DB_LOGIN_ID = @ID", DAHelper.Param("ID", id)));
        }

        public DbConfigInfo GetDbConfigByID(string id)
        {
            return GetDbConfigByID(null, null, id);
        }

        /// <summary>
        /// The warehouse by name (WH1) or by number.
        /// </summary>
        public DbConfigInfo GetDbConfigByID(DataBase dataBase, DbTransaction tran, string whLoginID)
        {
            // One parameter is compared with both the name and the ID; if it matches two rows,
            // First takes whichever row is returned first.
            string sql = SQL_SELECT + " WHERE DB_CONFIG.WH_DB_NAME = @ID OR DB_CONFIG.WH_DB_ID = @ID";
            return DAHelper.First<DbConfigInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ID", whLoginID)));
        }

        public DataSet GetDbConfigByQueryList(List<string> whereList, DbConfigQueryEntity query)
        {
            // The where list is joined with AND; without a SortField, rows are sorted by WH_DB_ID.
            return DAHelper.Query(DAHelper.Page(SQL_SELECT + DAHelper.Where(whereList), query, "DB_CONFIG.WH_DB_ID"));
        }

        public int InsertDbConfig(DbConfigInfo dbConfig)
        {
            return DAHelper.Execute(null, null, SQL_INSERT, DAHelper.Bind(SQL_INSERT, dbConfig));
        }

        public int UpdateDbConfig(DbConfigInfo dbConfig)
        {
            return DAHelper.Execute(null, null, SQL_UPDATE, DAHelper.Bind(SQL_UPDATE, dbConfig));
        }
    }
}
