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
    /// Data access of user owner.
    /// </summary>
    public interface IUserOwnerDA
    {
        /// <summary>
        /// Deletes the user owner.
        /// </summary>
        int DeleteUserOwner(DataBase dataBase, DbTransaction tran, string id, List<string> dataBaseID);

        /// <summary>
        /// Deletes the user owner.
        /// </summary>
        void DeleteUserOwner(DataBase dataBase, DbTransaction tran, string ownerID, string userID, List<string> dataBaseID);

        /// <summary>
        /// Deletes the user owner by owner ID.
        /// </summary>
        void DeleteUserOwnerByOwnerID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID);

        /// <summary>
        /// Gets authorization user by owner ID.
        /// </summary>
        DataSet GetAuthorizationUserByOwnerID(string entityID, string whLoginID);

        /// <summary>
        /// Gets authorized owner by user ID.
        /// </summary>
        List<OwnerInfo> GetAuthorizedOwnerByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets owner by user ID.
        /// </summary>
        OwnerInfo GetOwnerByUserID(string userID);

        /// <summary>
        /// Gets unauthorized owner by user ID.
        /// </summary>
        List<OwnerInfo> GetUnauthorizedOwnerByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets user owner info by owner i dand user ID.
        /// </summary>
        List<UserOwnerInfo> GetUserOwnerInfoByOwnerIDandUserID(string entityID, string whLoginID);

        /// <summary>
        /// Inserts the user owner.
        /// </summary>
        void InsertUserOwner(DataBase dataBase, DbTransaction tran, UserOwnerInfo userOwnerInfo, List<string> dataBaseID);

        /// <summary>
        /// Inserts the user owner by owner ID.
        /// </summary>
        int InsertUserOwnerByOwnerID(DataBase dataBase, DbTransaction tran, List<UserOwnerInfo> userOwnerInfoList, string whLoginID);
    }
}
