/*
 * Reads and writes ROLE rows, with each template's {0} filled by a warehouse login prefix. Reads
 * and the ID check work on one prefix. InsertRole, UpdateRole and DeleteRole repeat the same
 * statement for every prefix in the list and return the summed row count. RoleCopy works on the
 * global grant tables instead, copying another role's functions and operations.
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
    /// 角色 (ROLE)
    /// </summary>
    public class RoleDA : IRoleDA
    {
        private const string SQL_SELECT = "SELECT ROLE.* FROM {0}ROLE ROLE";
        /// <summary>
        /// COALESCE supplies defaults when the bound value is null: IS_ACTIVE 'Y', SYSTEM_CREATED
        /// 'N', and the current time for both dates.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ROLE (ROLE_ID, ROLE_NAME, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@ROLE_ID, @ROLE_NAME, COALESCE(@IS_ACTIVE, 'Y'), COALESCE(@SYSTEM_CREATED, 'N'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored flag, whereas ROLE_NAME and UPDATED_BY are overwritten
        /// even with null.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ROLE SET ROLE_NAME = @ROLE_NAME, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ROLE_ID = @ROLE_ID";

        public bool CheckRoleIDUnique(string roleID, string whLoginID)
        {
            return CheckRoleIDUnique(null, null, roleID, whLoginID);
        }

        public bool CheckRoleIDUnique(DataBase dataBase, DbTransaction tran, string roleID, string whLoginID)
        {
            // Returns true when a role with this ID already exists in the prefix's ROLE table.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}ROLE WHERE ROLE_ID = @ROLE_ID", whLoginID), DAHelper.Param("ROLE_ID", roleID));
        }

        public int DeleteRole(DataBase dataBase, DbTransaction tran, List<string> roleIDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The list is rebuilt each pass, so each statement carries only the parameters
                // InList made for it.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ROLE WHERE ROLE_ID IN {1}", whLoginID, DAHelper.InList(roleIDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllRole(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ROLE.ROLE_ID");
        }

        public RoleInfo GetRoleByID(string roleID, string whLoginID)
        {
            return GetRoleByID(null, null, roleID, whLoginID);
        }

        public RoleInfo GetRoleByID(DataBase dataBase, DbTransaction tran, string roleID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ROLE.ROLE_ID = @ROLE_ID";
            return DAHelper.First<RoleInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ROLE_ID", roleID)));
        }

        public DataSet GetRoleByQueryList(List<string> queryList, RoleQueryEntity queryEntity, string whLoginID)
        {
            // Conditions are joined by DAHelper.Where, and paging is ordered by ROLE.ROLE_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), queryEntity, "ROLE.ROLE_ID"));
        }

        public int InsertRole(RoleInfo info, List<string> dataBaseID)
        {
            return ForEach(SQL_INSERT, info, dataBaseID);
        }

        /// <summary>
        /// Gives the role the functions and operations of role copyName.
        /// </summary>
        public void RoleCopy(DataBase dataBase, DbTransaction tran, string copyName, RoleInfo roleInfo)
        {
            // Each entry packs a table name with the opening of its column list; 187 takes the
            // text before the first space ("ROLE_FUNCTION"), and 188 takes the text after the last
            // space ("FUNCTION_ID").
            foreach (string table in new[] { "ROLE_FUNCTION (ROLE_ID, FUNCTION_ID", "ROLE_OPERATION (ROLE_ID, OPERATION_ID" })
            {
                string name = table.Substring(0, table.IndexOf(' '));
                string column = table.Substring(table.LastIndexOf(' ') + 1);
                // {1} completes the column list, e.g. INSERT INTO …ROLE_FUNCTION (ROLE_ID,
                // FUNCTION_ID, CREATED_BY, UPDATED_BY) SELECT @ROLE_ID, S.FUNCTION_ID, …. NOT
                // EXISTS skips grants the role already holds, so a repeated copy adds nothing
                // twice. UPDATED_BY fills both user columns.
                string sql = string.Format("INSERT INTO {0}{1}, CREATED_BY, UPDATED_BY) SELECT @ROLE_ID, S.{3}, @UPDATED_BY, @UPDATED_BY FROM {0}{2} S WHERE S.ROLE_ID = @COPY_NAME "
                    + "AND NOT EXISTS (SELECT 1 FROM {0}{2} D WHERE D.ROLE_ID = @ROLE_ID AND D.{3} = S.{3})", ConstUtils.CONST_GLOBAL_TABLE, table, name, column);
                // Bind fills @ROLE_ID and @UPDATED_BY from roleInfo, and COPY_NAME is passed as an
                // extra parameter.
                DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, roleInfo, DAHelper.Param("COPY_NAME", copyName)));
            }
        }

        public int UpdateRole(RoleInfo info, List<string> dataBaseID)
        {
            return ForEach(SQL_UPDATE, info, dataBaseID);
        }

        private static int ForEach(string sql, RoleInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Bind receives the unformatted template; only {0} differs from the executed text,
                // so the parameter names match. Runs with null DataBase and transaction.
                count += DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
