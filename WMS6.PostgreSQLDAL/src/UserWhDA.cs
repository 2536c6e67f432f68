/*
 * Reads and writes USER_WH, the DB_CONFIG warehouse entries granted to each user. The lookups
 * always read the global prefix G and share SQL_WH, whose {0} is filled with the IS_DEFAULT
 * expression for each case. Deletes and inserts are repeated across the dataBaseID schema prefixes
 * under the caller's transaction, and both user-level deletes go through Delete.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 用户仓库权限 (USER_WH, global): the warehouses of DB_CONFIG a user may enter.
    /// </summary>
    public class UserWhDA : IUserWhDA
    {
        private const string G = ConstUtils.CONST_GLOBAL_TABLE;
        /// <summary>
        /// G is joined in at compile time, leaving {0} as the only placeholder; the trailing space
        /// lets callers append JOIN or WHERE directly.
        /// </summary>
        private const string SQL_WH = "SELECT DB.WH_DB_ID, DB.WH_DB_NAME, DB.WH_DB_DESC, DB.DB_LOGIN_ID, DB.IS_GLOBAL, {0} AS IS_DEFAULT FROM " + G + "DB_CONFIG DB ";

        public int DeleteUserWh(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID)
        {
            return Delete(dataBase, tran, id, null, dataBaseID);
        }

        public void DeleteUserWh(DataBase dataBase, DbTransaction tran, string whDbID, string userID, List<string> dataBaseID)
        {
            // Arguments arrive warehouse first and are handed to Delete user first.
            Delete(dataBase, tran, userID, whDbID, dataBaseID);
        }

        public List<DbConfigInfo> GetAuthorizedWHByUserID(string userID)
        {
            // The inner JOIN returns only warehouses that have a USER_WH row for the user, each
            // with that row's IS_DEFAULT.
            string sql = string.Format(SQL_WH, "UW.IS_DEFAULT") + "JOIN " + G + "USER_WH UW ON UW.WH_DB_ID = DB.WH_DB_ID WHERE UW.USER_ID = @USER_ID ORDER BY DB.WH_DB_ID";
            return DAHelper.ToList<DbConfigInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<DbConfigInfo> GetUnauthorizedWHByUserID(string userID)
        {
            // Warehouses the user does not have get a literal 'N' as IS_DEFAULT.
            string sql = string.Format(SQL_WH, "'N'") + "WHERE NOT EXISTS (SELECT 1 FROM " + G + "USER_WH UW WHERE UW.WH_DB_ID = DB.WH_DB_ID AND UW.USER_ID = @USER_ID) ORDER BY DB.WH_DB_ID";
            return DAHelper.ToList<DbConfigInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The user's default warehouse (else the first); an empty one when the user has none.
        /// </summary>
        public DbConfigInfo GetUserWhByUserId(string userID)
        {
            // 'Y' sorts above 'N' under DESC, so the default warehouse wins; without one, the
            // lowest WH_DB_ID is returned.
            string sql = string.Format(SQL_WH, "UW.IS_DEFAULT") + "JOIN " + G + "USER_WH UW ON UW.WH_DB_ID = DB.WH_DB_ID WHERE UW.USER_ID = @USER_ID ORDER BY UW.IS_DEFAULT DESC, DB.WH_DB_ID LIMIT 1";
            return DAHelper.First<DbConfigInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID))) ?? new DbConfigInfo();
        }

        public void InsertUserWh(DataBase dataBase, DbTransaction tran, UserWhInfo userWhInfo, List<string> dataBaseID)
        {
            const string sql = "INSERT INTO {0}USER_WH (USER_ID, WH_DB_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @WH_DB_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
            foreach (string whLoginID in dataBaseID)
            {
                // Writes the same row into each schema; the results are not counted.
                DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, userWhInfo));
            }
        }

        /// <summary>
        /// Deletes the user's rows, all of them when whDbID is null.
        /// </summary>
        private static int Delete(DataBase dataBase, DbTransaction tran, string userID, string whDbID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The cast gives the null parameter a text type. A null whDbID makes the OR true,
                // so every row of the user is removed.
                string sql = string.Format("DELETE FROM {0}USER_WH WHERE USER_ID = @USER_ID AND (CAST(@WH_DB_ID AS VARCHAR) IS NULL OR WH_DB_ID = @WH_DB_ID)", whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("USER_ID", userID), DAHelper.Param("WH_DB_ID", whDbID));
            }
            return count;
        }
    }
}
