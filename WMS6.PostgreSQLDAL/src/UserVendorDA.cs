/*
 * Keeps USER_VENDOR, the vendors granted to each user, against one schema per call. Writes use the
 * caller's DataBase and DbTransaction so they can share one transaction, and single and list
 * inserts run the same SQL_INSERT. The lookup of a vendor's users reads the global table whatever
 * whLoginID holds; the lookups by user and the unauthorized list read the whLoginID schema.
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
    /// 用户供应商权限 (USER_VENDOR): the vendors a user may work for.
    /// </summary>
    public class UserVendorDA : IUserVendorDA
    {
        private const string SQL_SELECT = "SELECT U.* FROM {0}USER_VENDOR U";
        /// <summary>
        /// Null dates become LOCALTIMESTAMP; every other column comes from the object.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}USER_VENDOR (USER_ID, VENDOR_ID, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@USER_ID, @VENDOR_ID, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public int DeleteUserVendor(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Clears all of the user's vendors in this schema and returns Execute's result.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_VENDOR WHERE USER_ID = @USER_ID", whLoginID), DAHelper.Param("USER_ID", id));
        }

        public void DeleteUserVendor(DataBase dataBase, DbTransaction tran, string userID, string vendorID, string whLoginID)
        {
            // The vendor goes in parameter ID and the user in USER_ID.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_VENDOR WHERE USER_ID = @USER_ID AND VENDOR_ID = @ID", whLoginID), DAHelper.Param("USER_ID", userID), DAHelper.Param("ID", vendorID));
        }

        public void DeleteUserVendorByVendorID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID)
        {
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}USER_VENDOR WHERE VENDOR_ID = @ID", whLoginID), DAHelper.Param("ID", vendorID));
        }

        public DataSet GetAuthorizationUserByVendorID(string entityID, string whLoginID)
        {
            // GetUserVendorInfoByVendorIDandUserID returns these same rows as a list.
            return DAHelper.Query(string.Format(SQL_SELECT, ConstUtils.CONST_GLOBAL_TABLE) + " WHERE U.VENDOR_ID = @ID ORDER BY U.USER_ID", DAHelper.Param("ID", entityID));
        }

        public List<UserVendorInfo> GetAuthorizedVendorByUserID(string userID, string whLoginID)
        {
            return DAHelper.ToList<UserVendorInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE U.USER_ID = @USER_ID ORDER BY U.VENDOR_ID", DAHelper.Param("USER_ID", userID)));
        }

        /// <summary>
        /// The vendors of VENDOR that the user is not given.
        /// </summary>
        public List<UserVendorInfo> GetUnauthorizedVendorByUserID(string userID, string whLoginID)
        {
            // Each row echoes @USER_ID and a fixed 'N' default beside a vendor the user does not
            // yet have in this schema.
            string sql = string.Format("SELECT M.VENDOR_ID AS VENDOR_ID, @USER_ID AS USER_ID, 'N' AS IS_DEFAULT FROM {0}VENDOR M WHERE NOT EXISTS (SELECT 1 FROM {0}USER_VENDOR U WHERE U.VENDOR_ID = M.VENDOR_ID AND U.USER_ID = @USER_ID) ORDER BY M.VENDOR_ID", whLoginID);
            return DAHelper.ToList<UserVendorInfo>(DAHelper.Query(sql, DAHelper.Param("USER_ID", userID)));
        }

        public List<UserVendorInfo> GetUserVendorInfoByVendorIDandUserID(string entityID, string whLoginID)
        {
            return DAHelper.ToList<UserVendorInfo>(GetAuthorizationUserByVendorID(entityID, whLoginID));
        }

        public void InsertUserVendor(DataBase dataBase, DbTransaction tran, UserVendorInfo userVendorInfo, string whLoginID)
        {
            // Bind reads the unformatted template; formatting only fills {0}, so the @ names
            // match.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, userVendorInfo));
        }

        public int InsertUserVendorByVendorID(DataBase dataBase, DbTransaction tran, List<UserVendorInfo> userVendorInfoList, string whLoginID)
        {
            int count = 0;
            // Sums Execute's results; an empty list returns 0.
            foreach (UserVendorInfo info in userVendorInfoList)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, info));
            }
            return count;
        }
    }
}
