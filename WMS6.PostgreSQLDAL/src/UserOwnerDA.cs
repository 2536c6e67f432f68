/*
 * Maintains USER_OWNER, the owners granted to each user. Deletes and single inserts are repeated
 * across a list of schema prefixes. Both user-level deletes funnel into Delete, where a null owner
 * widens the match to all of the user's rows. The by-user lookups return OwnerInfo, while the
 * by-owner listing returns UserOwnerInfo. Lookups by owner and the default-owner lookup read the
 * global table; the others read the whLoginID schema.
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
    /// 用户货主权限 (USER_OWNER): the owners a user may work for.
    /// </summary>
    public class UserOwnerDA : IUserOwnerDA
    {
        private const string SQL_SELECT = "SELECT U.* FROM {0}USER_OWNER U";
        /// <summary>
        /// Null dates become LOCALTIMESTAMP; IS_DEFAULT is stored as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_OWNER (USER_ID, OWNER_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @OWNER_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteUserOwner(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID)
        {
            // Passes a null owner, so Delete removes every owner row of user id in each schema.
            return Delete(dataBase, tran, id, null, dataBaseID);
        }

        public void DeleteUserOwner(DataBase dataBase, DbTransaction tran, string ownerID, string userID, List<string> dataBaseID)
        {
            // Takes the owner first and the user second, then hands them to Delete in its
            // user-first order.
            Delete(dataBase, tran, userID, ownerID, dataBaseID);
        }

        public void DeleteUserOwnerByOwnerID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID)
        {
            // Touches only the one schema, unlike the user-level deletes.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_OWNER WHERE OWNER_ID = @ID", whLoginID), DAHelper.Param("ID", entityID));
        }

        public DataSet GetAuthorizationUserByOwnerID(string entityID, string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.OWNER_ID = @ID ORDER BY U.USER_ID", DAHelper.Param("ID", entityID));
        }

        public List<OwnerInfo> GetAuthorizedOwnerByUserID(string userID, string whLoginID)
        {
            // Returns the user's USER_OWNER rows as OwnerInfo, sorted by OWNER_ID.
            return DAHelper.ToList<OwnerInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE U.USER_ID = @USER_ID ORDER BY U.OWNER_ID", DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The user's default owner (else the first); an empty one when the user has none.
        /// </summary>
        public OwnerInfo GetOwnerByUserID(string userID)
        {
            // IS_DEFAULT DESC ranks 'Y' above 'N'. With O1 'N' and O3 'Y' the result is O3; with
            // no 'Y' row it is the lowest OWNER_ID.
            string sql = string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.USER_ID = @USER_ID ORDER BY U.IS_DEFAULT DESC, U.OWNER_ID LIMIT 1";
            return DAHelper.First<OwnerInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID))) ?? new OwnerInfo();
        }

        /// <summary>
        /// The owners of OWNER that the user is not given.
        /// </summary>
        public List<OwnerInfo> GetUnauthorizedOwnerByUserID(string userID, string whLoginID)
        {
            // Unlike the customer and vendor forms, each row carries only OWNER_ID and an 'N'
            // default, with no USER_ID.
            string sql = string.Format("SELECT O.OWNER_ID, 'N' AS IS_DEFAULT FROM {0}OWNER O WHERE NOT EXISTS (SELECT 1 FROM {0}USER_OWNER U WHERE U.OWNER_ID = O.OWNER_ID AND U.USER_ID = @USER_ID) ORDER BY O.OWNER_ID", whLoginID);
            return DAHelper.ToList<OwnerInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<UserOwnerInfo> GetUserOwnerInfoByOwnerIDandUserID(string entityID, string whLoginID)
        {
            return DAHelper.ToList<UserOwnerInfo>(GetAuthorizationUserByOwnerID(entityID, whLoginID));
        }

        public void InsertUserOwner(DataBase dataBase, DbTransaction tran, UserOwnerInfo userOwnerInfo, List<string> dataBaseID)
        {
            foreach (string whLoginID in dataBaseID)
            {
                // Runs one insert per schema through the list form; the counts are dropped.
                InsertUserOwnerByOwnerID(dataBase, tran, new List<UserOwnerInfo> { userOwnerInfo }, whLoginID);
            }
        }

        public int InsertUserOwnerByOwnerID(DataBase dataBase, DbTransaction tran, List<UserOwnerInfo> userOwnerInfoList, string whLoginID)
        {
            int count = 0;
            foreach (UserOwnerInfo info in userOwnerInfoList)
            {
                // Sums Execute's results within the caller's transaction; an empty list returns 0.
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }

        /// <summary>
        /// Deletes the user's rows, all of them when ownerID is null.
        /// </summary>
        private static int Delete(DataBase dataBase, DbTransaction tran, string userID, string ownerID, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The cast gives the parameter a text type so it can be tested for null. With
                // ownerID null the OR is true for every row, so all of the user's rows are
                // removed.
                string sql = string.Format("DELETE FROM {0}USER_OWNER WHERE USER_ID = @USER_ID AND (CAST(@OWNER_ID AS VARCHAR) IS NULL OR OWNER_ID = @OWNER_ID)", whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("USER_ID", userID), DAHelper.Param("OWNER_ID", ownerID));
            }
            return count;
        }
    }
}
