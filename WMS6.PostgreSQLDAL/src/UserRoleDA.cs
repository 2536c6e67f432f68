/*
 * Links users to roles in USER_ROLE. Each delete and insert is repeated across the schema prefixes
 * in dataBaseID under the caller's transaction. Reads come from one schema, sorted by ROLE_ID.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 用户角色 (USER_ROLE). UserRoleInfo carries no user ID: UserPermissionsBLL writes the user into
    /// CreatedBy, so that is the row's USER_ID.
    /// </summary>
    public class UserRoleDA : IUserRoleDA
    {
        public int DeleteUserRole(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Removes all of the user's roles in each schema and sums the results; an empty
                // dataBaseID returns 0.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_ROLE WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", id));
            }
            return count;
        }

        public List<UserRoleInfo> GetUserRoleByUserID(string userID, string whLoginID)
        {
            string sql = string.Format("SELECT UR.* FROM {0}USER_ROLE UR WHERE UR.USER_ID = @USER_ID ORDER BY UR.ROLE_ID", whLoginID);
            return DAHelper.ToList<UserRoleInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public void InsertUserRole(DataBase dataBase, DbTransaction tran, UserRoleInfo userRoleInfo, List<string> dataBaseID)
        {
            // @CREATED_BY fills both USER_ID and CREATED_BY, so the two columns hold the same
            // value. Null dates become LOCALTIMESTAMP.
            const string sql = "INSERT INTO {0}USER_ROLE (USER_ID, ROLE_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@CREATED_BY, @ROLE_ID, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
            foreach (string whLoginID in dataBaseID)
            {
                // Writes the same row into each schema; the results are not counted.
                DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, userRoleInfo));
            }
        }
    }
}
