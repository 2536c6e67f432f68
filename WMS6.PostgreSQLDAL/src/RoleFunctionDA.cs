/*
 * Reads and writes role grants in the global tables, whose names carry the G prefix. Function and
 * operation lists LEFT JOIN the role's grant rows, and IS_CHECKED is set to Y where a grant row
 * matched. The user queries join USER_ROLE or USER_WH in the same way. Every delete goes through
 * one helper, which filters by an ID list and optionally by a single role.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 角色功能与操作 (ROLE_FUNCTION, ROLE_OPERATION over FUNCTION_LIST and OPERATION), global.
    /// IS_CHECKED says whether the role holds the function or operation.
    /// </summary>
    public class RoleFunctionDA : IRoleFunctionDA
    {
        private const string G = ConstUtils.CONST_GLOBAL_TABLE;
        /// <summary>
        /// Putting the role test in the ON clause keeps ungranted functions in the result with
        /// IS_CHECKED 'N'. Only active functions are listed. The text ends inside WHERE with no
        /// ORDER BY, so callers can append conditions and ordering.
        /// </summary>
        private const string SQL_FUNCTIONS = "SELECT FL.*, CASE WHEN RF.ROLE_ID IS NULL THEN 'N' ELSE 'Y' END AS IS_CHECKED FROM " + G + "FUNCTION_LIST FL "
            + "LEFT JOIN " + G + "ROLE_FUNCTION RF ON RF.FUNCTION_ID = FL.FUNCTION_ID AND RF.ROLE_ID = @ROLE_ID WHERE FL.IS_ACTIVE = 'Y'";
        /// <summary>
        /// This text already carries its ordering and has no IS_ACTIVE filter, so inactive
        /// operations are listed too.
        /// </summary>
        private const string SQL_OPERATIONS = "SELECT O.*, CASE WHEN RO.ROLE_ID IS NULL THEN 'N' ELSE 'Y' END AS IS_CHECKED FROM " + G + "OPERATION O "
            + "LEFT JOIN " + G + "ROLE_OPERATION RO ON RO.OPERATION_ID = O.OPERATION_ID AND RO.ROLE_ID = @ROLE_ID ORDER BY O.FUNCTION_ID, O.OPERATION_ID";

        public void DeleteRoleFunction(DataBase dataBase, DbTransaction tran, List<string> roleID)
        {
            // A list of role IDs removes every function grant of those roles.
            Delete(dataBase, tran, "ROLE_FUNCTION", "ROLE_ID", roleID, null);
        }

        public void DeleteRoleFunction(DataBase dataBase, DbTransaction tran, List<string> functionIDs, string roleID)
        {
            // Removes only the listed functions, and only from this role.
            Delete(dataBase, tran, "ROLE_FUNCTION", "FUNCTION_ID", functionIDs, roleID);
        }

        public void DeleteRoleOperation(DataBase dataBase, DbTransaction tran, List<string> roleID)
        {
            Delete(dataBase, tran, "ROLE_OPERATION", "ROLE_ID", roleID, null);
        }

        public void DeleteRoleOperation(DataBase dataBase, DbTransaction tran, List<string> operationIDs, string roleID)
        {
            // Removes only the listed operations, and only from this role.
            Delete(dataBase, tran, "ROLE_OPERATION", "OPERATION_ID", operationIDs, roleID);
        }

        public DataSet GetAllFunctionList()
        {
            return DAHelper.Query("SELECT FL.* FROM " + G + "FUNCTION_LIST FL ORDER BY FL.PARENT_ID, FL.SEQ_NO, FL.FUNCTION_ID");
        }

        /// <summary>
        /// The buttons of the function that the user's roles may use.
        /// </summary>
        public DataSet GetOperationByUserIDAndFunctionID(string userID, string functionID)
        {
            // DISTINCT keeps one row per button when several of the user's roles grant the same
            // operation; only active operations count.
            string sql = "SELECT DISTINCT O.BUTTON_NAME FROM " + G + "USER_ROLE UR JOIN " + G + "ROLE_OPERATION RO ON RO.ROLE_ID = UR.ROLE_ID JOIN " + G + "OPERATION O ON O.OPERATION_ID = RO.OPERATION_ID "
                + "WHERE UR.USER_ID = @USER_ID AND O.FUNCTION_ID = @FUNCTION_ID AND O.IS_ACTIVE = 'Y' ORDER BY O.BUTTON_NAME";
            return DAHelper.Query(sql, DAHelper.Param("USER_ID", userID), DAHelper.Param("FUNCTION_ID", functionID));
        }

        /// <summary>
        /// The role's row with each function it holds.
        /// </summary>
        public DataSet GetRoleAndRoleFunctionDataByRoleId(string roleId)
        {
            // The LEFT JOIN yields one row per function held, or a single row with a null
            // FUNCTION_ID when the role holds none, and no row when the role does not exist.
            string sql = "SELECT R.*, RF.FUNCTION_ID FROM " + G + "ROLE R LEFT JOIN " + G + "ROLE_FUNCTION RF ON RF.ROLE_ID = R.ROLE_ID WHERE R.ROLE_ID = @ROLE_ID ORDER BY RF.FUNCTION_ID";
            return DAHelper.Query(sql, DAHelper.Param("ROLE_ID", roleId));
        }

        /// <summary>
        /// Type OPERATION (or 1): every operation, else every function, each marked for role id.
        /// </summary>
        public DataSet GetRoleFunctionData(string id, string userLanguage, string type)
        {
            // type is compared case-insensitively; null or any other value selects functions.
            bool operation = string.Equals(type, "OPERATION", StringComparison.OrdinalIgnoreCase) || type == "1";
            // ORDER BY is appended only to the function text, since SQL_OPERATIONS ends with its
            // own.
            string sql = operation ? SQL_OPERATIONS : SQL_FUNCTIONS + " ORDER BY FL.PARENT_ID, FL.SEQ_NO, FL.FUNCTION_ID";
            return DAHelper.Query(sql, DAHelper.Param("ROLE_ID", id));
        }

        /// <summary>
        /// The menu marked for the role; isShowQuery N leaves out the query functions.
        /// </summary>
        public DataSet GetRoleMenuData(string roleID, string userLanguage, string isShowQuery, string currentWH)
        {
            // With @SHOW_QUERY 'N', rows whose FUNCTION_TYPE is 'QUERY' drop out. COALESCE keeps
            // functions with a null type, which would otherwise compare as unknown and be lost;
            // e.g. a null type becomes '', and '' <> 'QUERY' is true.
            string sql = SQL_FUNCTIONS + " AND (@SHOW_QUERY <> 'N' OR COALESCE(FL.FUNCTION_TYPE, '') <> 'QUERY') ORDER BY FL.PARENT_ID, FL.SEQ_NO, FL.FUNCTION_ID";
            // A null isShowQuery becomes 'Y', which shows the query functions too.
            return DAHelper.Query(sql, DAHelper.Param("ROLE_ID", roleID), DAHelper.Param("SHOW_QUERY", isShowQuery ?? "Y"));
        }

        /// <summary>
        /// The warehouses, IS_CHECKED where the user is given them.
        /// </summary>
        public DataSet GetWHDataByUserID(string userID)
        {
            // Every warehouse in DB_CONFIG is listed; USER_DEFAULT falls back to 'N' for
            // warehouses not assigned to the user.
            string sql = "SELECT DB.*, CASE WHEN UW.USER_ID IS NULL THEN 'N' ELSE 'Y' END AS IS_CHECKED, COALESCE(UW.IS_DEFAULT, 'N') AS USER_DEFAULT FROM " + G + "DB_CONFIG DB "
                + "LEFT JOIN " + G + "USER_WH UW ON UW.WH_DB_ID = DB.WH_DB_ID AND UW.USER_ID = @USER_ID ORDER BY DB.WH_DB_ID";
            return DAHelper.Query(sql, DAHelper.Param("USER_ID", userID));
        }

        public void InsertRoleFunction(DataBase dataBase, DbTransaction tran, RoleFunctionInfo roleFunctionInfo)
        {
            const string sql = "INSERT INTO " + G + "ROLE_FUNCTION (ROLE_ID, FUNCTION_ID, CREATED_BY, UPDATED_BY) VALUES (@ROLE_ID, @FUNCTION_ID, @CREATED_BY, @UPDATED_BY)";
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, roleFunctionInfo));
        }

        public void InsertRoleOperation(DataBase dataBase, DbTransaction tran, RoleOperationInfo roleOperationInfo)
        {
            const string sql = "INSERT INTO " + G + "ROLE_OPERATION (ROLE_ID, OPERATION_ID, CREATED_BY, UPDATED_BY) VALUES (@ROLE_ID, @OPERATION_ID, @CREATED_BY, @UPDATED_BY)";
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, roleOperationInfo));
        }

        /// <summary>
        /// Deletes the rows whose column is in the list, only the role's when roleID is given.
        /// </summary>
        private static void Delete(DataBase dataBase, DbTransaction tran, string table, string column, List<string> values, string roleID)
        {
            // An empty or null list returns without touching the database, which also avoids an
            // empty IN ().
            if (values == null || values.Count == 0)
            {
                return;
            }
            // ROLE_ID is added first, and InList then appends one parameter per value.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("ROLE_ID", roleID) };
            // The cast gives @ROLE_ID a type for the IS NULL test; when roleID is null that test
            // is true, and matching rows of every role are deleted.
            string sql = string.Format("DELETE FROM {0}{1} WHERE {2} IN {3} AND (CAST(@ROLE_ID AS VARCHAR) IS NULL OR ROLE_ID = @ROLE_ID)", G, table, column, DAHelper.InList(values, ps, "ID"));
            DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }
    }
}
