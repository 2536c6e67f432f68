/*
 * Keeps the links between users and carriers in USER_CARRIER. It deletes links by user, by user
 * and carrier, or by carrier; reads granted and not-granted carriers; and inserts one link or a
 * list of them. The not-granted read builds rows from CARRIER with IS_DEFAULT fixed to 'N', in the
 * same shape as a link row. The lookup of users by carrier reads under
 * ConstUtils.CONST_GLOBAL_TABLE rather than the whLoginID prefix.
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
    /// 用户承运商权限 (USER_CARRIER): the carriers a user may work for.
    /// </summary>
    public class UserCarrierDA : IUserCarrierDA
    {
        /// <summary>
        /// Reads link columns only, with no join to CARRIER.
        /// </summary>
        private const string SQL_SELECT = "SELECT U.* FROM {0}USER_CARRIER U";
        /// <summary>
        /// When the entity gives null dates, LOCALTIMESTAMP is stored instead.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_CARRIER (USER_ID, CARRIER_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @CARRIER_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteUserCarrier(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Removes all of the user's carrier links and returns the row count.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CARRIER WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", id));
        }

        public void DeleteUserCarrier(DataBase dataBase, DbTransaction tran, string userID, string carrierID, string whLoginID)
        {
            // Removes one user-carrier link without returning the count.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CARRIER WHERE USER_ID = @USER_ID AND CARRIER_ID = @ID", whLoginID), DAHelper.Param("USER_ID", userID), DAHelper.Param("ID", carrierID));
        }

        public void DeleteUserCarrierByCarrierID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID)
        {
            // Removes every user's link to the given carrier.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_CARRIER WHERE CARRIER_ID = @ID", whLoginID), DAHelper.Param("ID", entityID));
        }

        public DataSet GetAuthorizationUserByCarrierID(string entityID, string whLoginID)
        {
            // The prefix is ConstUtils.CONST_GLOBAL_TABLE, whatever value whLoginID holds.
            return DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.CARRIER_ID = @ID ORDER BY U.USER_ID", DAHelper.Param("ID", entityID));
        }

        public List<UserCarrierInfo> GetAuthorizedCarrierByUserID(string userID, string whLoginID)
        {
            return DAHelper.ToList<UserCarrierInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE U.USER_ID = @USER_ID ORDER BY U.CARRIER_ID", DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The carriers of CARRIER that the user is not given.
        /// </summary>
        public List<UserCarrierInfo> GetUnauthorizedCarrierByUserID(string userID, string whLoginID)
        {
            // NOT EXISTS leaves the carriers this user has no link to, and @USER_ID is echoed into
            // each row. For example, with two of five carriers granted, three rows come back.
            string sql = string.Format("SELECT M.CARRIER_ID AS CARRIER_ID, @USER_ID AS USER_ID, 'N' AS IS_DEFAULT FROM {0}CARRIER M WHERE NOT EXISTS (SELECT 1 FROM {0}USER_CARRIER U WHERE U.CARRIER_ID = M.CARRIER_ID AND U.USER_ID = @USER_ID) ORDER BY M.CARRIER_ID", whLoginID);
            return DAHelper.ToList<UserCarrierInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<UserCarrierInfo> GetUserCarrierInfoByCarrierIDandUserID(string entityID, string whLoginID)
        {
            // Maps the rows of GetAuthorizationUserByCarrierID to entities.
            return DAHelper.ToList<UserCarrierInfo>(GetAuthorizationUserByCarrierID(entityID, whLoginID));
        }

        public void InsertUserCarrier(DataBase dataBase, DbTransaction tran, UserCarrierInfo userCarrierInfo, string whLoginID)
        {
            // Inserts one link; the row count is not returned.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, userCarrierInfo));
        }

        public int InsertUserCarrierByCarrierID(DataBase dataBase, DbTransaction tran, List<UserCarrierInfo> userCarrierInfoList, string whLoginID)
        {
            // Inserts each entry within the caller's transaction and sums the counts; an empty
            // list returns 0.
            int count = 0;
            foreach (UserCarrierInfo info in userCarrierInfoList)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }
    }
}
