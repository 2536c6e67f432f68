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
    /// Data access of user wh.
    /// </summary>
    public interface IUserWhDA
    {
        /// <summary>
        /// Deletes the user WH.
        /// </summary>
        int DeleteUserWh(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID);

        /// <summary>
        /// Deletes the user WH.
        /// </summary>
        void DeleteUserWh(DataBase dataBase, DbTransaction tran, string whDbID, string userID, List<string> dataBaseID);

        /// <summary>
        /// Gets authorized WH by user ID.
        /// </summary>
        List<DbConfigInfo> GetAuthorizedWHByUserID(string userID);

        /// <summary>
        /// Gets unauthorized WH by user ID.
        /// </summary>
        List<DbConfigInfo> GetUnauthorizedWHByUserID(string userID);

        /// <summary>
        /// Gets user WH by user ID.
        /// </summary>
        DbConfigInfo GetUserWhByUserId(string userID);

        /// <summary>
        /// Inserts the user WH.
        /// </summary>
        void InsertUserWh(DataBase dataBase, DbTransaction tran, UserWhInfo userWhInfo, List<string> dataBaseID);
    }
}
