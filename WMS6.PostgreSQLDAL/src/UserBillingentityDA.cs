/*
 * Keeps the links between users and billing entities in USER_BILLINGENTITY. It deletes links by
 * user, by user and entity, or by entity; reads granted and not-granted entities; and inserts one
 * link or a list of them. Reads join BILLING_ENTITY to add COMPANY. The not-granted read builds
 * rows from BILLING_ENTITY itself, with IS_DEFAULT fixed to 'N', in the same shape as a link row.
 * The lookup of users by entity reads the table under ConstUtils.CONST_GLOBAL_TABLE rather than
 * the whLoginID prefix.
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
    /// 用户计费实体权限 (USER_BILLINGENTITY): the billing entities a user may work for.
    /// </summary>
    public class UserBillingentityDA : IUserBillingentityDA
    {
        /// <summary>
        /// The LEFT JOIN keeps a link row even when no BILLING_ENTITY matches, and COMPANY is then
        /// null; both {0} placeholders receive the same prefix.
        /// </summary>
        private const string SQL_SELECT = "SELECT U.*, M.COMPANY FROM {0}USER_BILLINGENTITY U LEFT JOIN {0}BILLING_ENTITY M ON M.BILLING_ENTITY_ID = U.BILLINGENTITY_ID";
        /// <summary>
        /// When the entity gives null dates, the database's LOCALTIMESTAMP is stored instead.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_BILLINGENTITY (USER_ID, BILLINGENTITY_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @BILLINGENTITY_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteUserBillingentity(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Removes all of the user's links and returns the row count.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_BILLINGENTITY WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", id));
        }

        public void DeleteUserBillingentity(DataBase dataBase, DbTransaction tran, string userID, string billingentityID, string whLoginID)
        {
            // Removes one user-entity link; the row count is not returned.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_BILLINGENTITY WHERE USER_ID = @USER_ID AND BILLINGENTITY_ID = @ID", whLoginID), DAHelper.Param("USER_ID", userID), DAHelper.Param("ID", billingentityID));
        }

        public void DeleteUserBillingentityByBillingentityID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID)
        {
            // Removes every user's link to the given entity.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_BILLINGENTITY WHERE BILLINGENTITY_ID = @ID", whLoginID), DAHelper.Param("ID", entityID));
        }

        public DataSet GetAuthorizationUserByBillingentityID(string entityID, string whLoginID)
        {
            // The prefix comes from ConstUtils.CONST_GLOBAL_TABLE, whatever value whLoginID holds.
            return DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.BILLINGENTITY_ID = @ID ORDER BY U.USER_ID", DAHelper.Param("ID", entityID));
        }

        public List<UserBillingentityInfo> GetAuthorizedBillingentityByUserID(string userID, string whLoginID)
        {
            return DAHelper.ToList<UserBillingentityInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE U.USER_ID = @USER_ID ORDER BY U.BILLINGENTITY_ID", DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The billing entities of BILLING_ENTITY that the user is not given.
        /// </summary>
        public List<UserBillingentityInfo> GetUnauthorizedBillingentityByUserID(string userID, string whLoginID)
        {
            // NOT EXISTS keeps only entities with no link for this user, and @USER_ID is echoed as
            // a column. For example, a user linked to one of three entities gets two rows, each
            // carrying that user's ID.
            string sql = string.Format("SELECT M.BILLING_ENTITY_ID AS BILLINGENTITY_ID, @USER_ID AS USER_ID, 'N' AS IS_DEFAULT, M.COMPANY FROM {0}BILLING_ENTITY M WHERE NOT EXISTS (SELECT 1 FROM {0}USER_BILLINGENTITY U WHERE U.BILLINGENTITY_ID = M.BILLING_ENTITY_ID AND U.USER_ID = @USER_ID) ORDER BY M.BILLING_ENTITY_ID", whLoginID);
            return DAHelper.ToList<UserBillingentityInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<UserBillingentityInfo> GetUserBillingentityInfoByBillingentityIDandUserID(string entityID, string whLoginID)
        {
            // Returns the same rows as GetAuthorizationUserByBillingentityID, mapped to entities.
            return DAHelper.ToList<UserBillingentityInfo>(GetAuthorizationUserByBillingentityID(entityID, whLoginID));
        }

        public void InsertUserBillingentity(DataBase dataBase, DbTransaction tran, UserBillingentityInfo userBillingentityInfo, string whLoginID)
        {
            // Inserts one link; the row count is not returned.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, userBillingentityInfo));
        }

        public int InsertUserBillingentityByBillingentityID(DataBase dataBase, DbTransaction tran, List<UserBillingentityInfo> userBillingentityInfoList, string whLoginID)
        {
            // Inserts one row per list entry within the caller's transaction and sums the counts;
            // an empty list returns 0.
            int count = 0;
            foreach (UserBillingentityInfo info in userBillingentityInfoList)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }
    }
}
