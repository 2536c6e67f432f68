/*
 * Reads and writes the USER_CUSTOMER rows that link users to customers, one DAHelper statement per
 * call. Each SQL template holds a {0} schema prefix, which string.Format fills with whLoginID, or
 * with ConstUtils.CONST_GLOBAL_TABLE for the lookups that read the global copy. Writes take the
 * caller's DataBase and DbTransaction, so several of them can share one transaction; reads take
 * neither. A user's rows come back sorted by CUSTOMER_ID, and a customer's rows by USER_ID.
 */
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
    /// 用户客户权限 (USER_CUSTOMER): the customers a user may work for.
    /// </summary>
    public class UserCustomerDA : IUserCustomerDA
    {
        private const string SQL_SELECT = "SELECT U.* FROM {0}USER_CUSTOMER U";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE falls back to LOCALTIMESTAMP, the server time
        /// without zone; every other column takes the object's value as it is.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_CUSTOMER (USER_ID, CUSTOMER_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @CUSTOMER_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteUserCustomer(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Removes every customer of the user in this schema and returns what Execute reports.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CUSTOMER WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", id));
        }

        public void DeleteUserCustomer(DataBase dataBase, DbTransaction tran, string userID, string customerID, string whLoginID)
        {
            // Removes one pairing; the customer goes in parameter ID and the user in USER_ID.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CUSTOMER WHERE USER_ID = @USER_ID AND CUSTOMER_ID = @ID", whLoginID), DAHelper.Param("USER_ID", userID), DAHelper.Param("ID", customerID));
        }

        public void DeleteUserCustomerByCustomerID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID)
        {
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CUSTOMER WHERE CUSTOMER_ID = @ID", whLoginID), DAHelper.Param("ID", entityID));
        }

        public DataSet GetAuthorizationUserByCustomerID(string entityID, string whLoginID)
        {
            // Reads the global table whatever whLoginID holds;
            // GetUserCustomerInfoByCustomerIDandUserID turns this same result into a list.
            return DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.CUSTOMER_ID = @ID ORDER BY U.USER_ID", DAHelper.Param("ID", entityID));
        }

        public List<UserCustomerInfo> GetAuthorizedCustomerByUserID(string userID, string whLoginID)
        {
            return DAHelper.ToList<UserCustomerInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE U.USER_ID = @USER_ID ORDER BY U.CUSTOMER_ID", DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The user's default customer (else the first); an empty one when the user has none.
        /// </summary>
        public UserCustomerInfo GetCustomerByUserID(string userID)
        {
            // IS_DEFAULT DESC puts 'Y' before 'N', so with rows C2 'N' and C5 'Y' this returns C5;
            // with no 'Y' row it returns the lowest CUSTOMER_ID, here C2.
            string sql = string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.USER_ID = @USER_ID ORDER BY U.IS_DEFAULT DESC, U.CUSTOMER_ID LIMIT 1";
            return DAHelper.First<UserCustomerInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID))) ?? new UserCustomerInfo();
        }

        /// <summary>
        /// The customers of CUSTOMER that the user is not given.
        /// </summary>
        public List<UserCustomerInfo> GetUnauthorizedCustomerByUserID(string userID, string whLoginID)
        {
            // Each row echoes @USER_ID and a fixed 'N' beside the customer, so it has the fields
            // of a USER_CUSTOMER row; NOT EXISTS drops the customers the user already has in this
            // schema.
            string sql = string.Format("SELECT M.CUSTOMER_ID AS CUSTOMER_ID, @USER_ID AS USER_ID, 'N' AS IS_DEFAULT FROM {0}CUSTOMER M WHERE NOT EXISTS (SELECT 1 FROM {0}USER_CUSTOMER U WHERE U.CUSTOMER_ID = M.CUSTOMER_ID AND U.USER_ID = @USER_ID) ORDER BY M.CUSTOMER_ID", whLoginID);
            return DAHelper.ToList<UserCustomerInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<UserCustomerInfo> GetUserCustomerInfoByCustomerIDandUserID(string entityID, string whLoginID)
        {
            return DAHelper.ToList<UserCustomerInfo>(GetAuthorizationUserByCustomerID(entityID, whLoginID));
        }

        public void InsertUserCustomer(DataBase dataBase, DbTransaction tran, UserCustomerInfo userCustomerInfo, string whLoginID)
        {
            // Bind gets the unformatted template; formatting only fills {0}, so the @ names it
            // reads match those in the executed text.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, userCustomerInfo));
        }

        public int InsertUserCustomerByCustomerID(DataBase dataBase, DbTransaction tran, List<UserCustomerInfo> userCustomerInfoList, string whLoginID)
        {
            int count = 0;
            // Inserts one row per item inside the caller's transaction and sums Execute's results;
            // an empty list inserts nothing and returns 0.
            foreach (UserCustomerInfo info in userCustomerInfoList)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }
    }
}
