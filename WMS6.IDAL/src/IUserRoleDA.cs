using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of user role.
    /// </summary>
    public interface IUserRoleDA
    {
        /// <summary>
        /// Deletes the user role.
        /// </summary>
        int DeleteUserRole(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID);

        /// <summary>
        /// Gets user role by user ID.
        /// </summary>
        List<UserRoleInfo> GetUserRoleByUserID(string userID, string whLoginID);

        /// <summary>
        /// Inserts the user role.
        /// </summary>
        void InsertUserRole(DataBase dataBase, DbTransaction tran, UserRoleInfo userRoleInfo, List<string> dataBaseID);
    }
}
