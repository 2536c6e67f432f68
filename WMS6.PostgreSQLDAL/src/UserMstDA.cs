/*
 * Reads and writes the USER_MST user rows. Inserts, updates and deletes take a list of schema
 * prefixes and repeat the statement once per prefix, summing the results, so one user is written
 * into several schemas in one call. Each overload without DataBase and DbTransaction forwards
 * nulls to the overload that takes them. The ID check always reads sysadm.USER_MST; the other
 * reads use the whLoginID prefix.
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
    /// 用户 (USER_MST)
    /// </summary>
    public class UserMstDA : IUserMstDA
    {
        private const string SQL_SELECT = "SELECT USER_MST.* FROM {0}USER_MST USER_MST";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE becomes LOCALTIMESTAMP; PASSWD is written exactly as
        /// the object holds it.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_MST (USER_ID, PASSWD, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, CITY, COUNTRY, DEPARTMENT, EMAIL, FAX, IS_WH_USER, MOBILE, PHONE, STATE, USER_NAME, ZIP) VALUES (@USER_ID, @PASSWD, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @CITY, @COUNTRY, @DEPARTMENT, @EMAIL, @FAX, @IS_WH_USER, @MOBILE, @PHONE, @STATE, @USER_NAME, @ZIP)";
        /// <summary>
        /// Every listed column is overwritten from the object, UPDATED_DATE included, with no
        /// timestamp fallback. USER_ID only picks the row, and CREATED_BY and CREATED_DATE are left
        /// alone.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}USER_MST SET PASSWD = @PASSWD, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = @UPDATED_DATE, CITY = @CITY, COUNTRY = @COUNTRY, DEPARTMENT = @DEPARTMENT, EMAIL = @EMAIL, FAX = @FAX, IS_WH_USER = @IS_WH_USER, MOBILE = @MOBILE, PHONE = @PHONE, STATE = @STATE, USER_NAME = @USER_NAME, ZIP = @ZIP WHERE USER_ID = @USER_ID";

        /// <summary>
        /// Whether one of the user's roles holds the function under the menu.
        /// </summary>
        public bool CheckUserFunctionID(string userID, string functionID, string menuID, string whLoginID)
        {
            // Walks from USER_ROLE to ROLE_FUNCTION to FUNCTION_LIST. Any one role that grants the
            // function under this menu is enough; a function held only under another MENU_ID does
            // not count.
            string sql = string.Format("SELECT 1 FROM {0}USER_ROLE UR JOIN {0}ROLE_FUNCTION RF ON RF.ROLE_ID = UR.ROLE_ID JOIN {0}FUNCTION_LIST FL ON FL.FUNCTION_ID = RF.FUNCTION_ID "
                + "WHERE UR.USER_ID = @USER_ID AND RF.FUNCTION_ID = @FUNCTION_ID AND FL.MENU_ID = @MENU_ID", whLoginID);
            return DAHelper.Exists(null, null, sql, DAHelper.Param("USER_ID", userID), DAHelper.Param("FUNCTION_ID", functionID), DAHelper.Param("MENU_ID", menuID));
        }

        public bool CheckUserMstIDUnique(string userID, string whLoginID)
        {
            // Returns true when a row with this USER_ID already exists, so callers must read true
            // as "taken".
            return CheckUserMstIDUnique(null, null, userID, whLoginID);
        }

        public bool CheckUserMstIDUnique(DataBase dataBase, DbTransaction tran, string userID, string whLoginID)
        {
            // Users are global (UserMstBLL writes them to sysadm only); a warehouse job checks them there too.
            return DAHelper.Exists(dataBase, tran, "SELECT 1 FROM sysadm.USER_MST WHERE USER_ID = @USER_ID", DAHelper.Param("USER_ID", userID));
        }

        public int DeleteUserMst(DataBase dataBase, DbTransaction tran, List<string> userIDS, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list for each schema: InList fills it for this statement, and it is what
                // is sent with that statement.
                List<DbParameter> ps = new List<DbParameter>();
                // Deletes all listed users from each schema; an empty dataBaseID runs nothing and
                // returns 0.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_MST WHERE USER_ID IN {1}", whLoginID, DAHelper.InList(userIDS, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllUserMst(string whLoginID)
        {
            return GetAllUserMst(null, null, whLoginID);
        }

        public DataSet GetAllUserMst(DataBase dataBase, DbTransaction tran, string whLoginID)
        {
            // Sorted by USER_ID. The transaction form lets a caller read inside its own open
            // transaction.
            return DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " ORDER BY USER_MST.USER_ID");
        }

        public UserMstInfo GetUserMstByID(string userID, string whLoginID)
        {
            return GetUserMstByID(null, null, userID, whLoginID);
        }

        public UserMstInfo GetUserMstByID(DataBase dataBase, DbTransaction tran, string userID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE USER_MST.USER_ID = @USER_ID";
            return DAHelper.First<UserMstInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("USER_ID", userID)));
        }

        public DataSet GetUserMstByQueryList(List<string> list, UserMstQueryEntity userMstQuery, string whLoginID)
        {
            // Caller-built conditions go through DAHelper.Where, and Page is given
            // USER_MST.USER_ID as its sort.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(list), userMstQuery, "USER_MST.USER_ID"));
        }

        public int InsertUserMst(UserMstInfo userMstInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_INSERT, userMstInfo, dataBaseID);
        }

        public int UpdateUserMst(UserMstInfo userMstInfo, List<string> dataBaseID)
        {
            return ForEach(SQL_UPDATE, userMstInfo, dataBaseID);
        }

        /// <summary>
        /// Formats the template with each prefix, so "sysadm." gives sysadm.USER_MST. It binds the
        /// same object each time, sums the results and passes no transaction.
        /// </summary>
        private static int ForEach(string sql, UserMstInfo userMstInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, userMstInfo));
            }
            return count;
        }
    }
}
