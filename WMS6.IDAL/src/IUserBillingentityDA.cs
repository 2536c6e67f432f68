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
    /// Data access of user billingentity.
    /// </summary>
    public interface IUserBillingentityDA
    {
        /// <summary>
        /// Deletes the user billingentity.
        /// </summary>
        int DeleteUserBillingentity(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Deletes the user billingentity.
        /// </summary>
        void DeleteUserBillingentity(DataBase dataBase, DbTransaction tran, string userID, string billingentityID, string whLoginID);

        /// <summary>
        /// Deletes the user billingentity by billingentity ID.
        /// </summary>
        void DeleteUserBillingentityByBillingentityID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID);

        /// <summary>
        /// Gets authorization user by billingentity ID.
        /// </summary>
        DataSet GetAuthorizationUserByBillingentityID(string entityID, string whLoginID);

        /// <summary>
        /// Gets authorized billingentity by user ID.
        /// </summary>
        List<UserBillingentityInfo> GetAuthorizedBillingentityByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets unauthorized billingentity by user ID.
        /// </summary>
        List<UserBillingentityInfo> GetUnauthorizedBillingentityByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets user billingentity info by billingentity i dand user ID.
        /// </summary>
        List<UserBillingentityInfo> GetUserBillingentityInfoByBillingentityIDandUserID(string entityID, string whLoginID);

        /// <summary>
        /// Inserts the user billingentity.
        /// </summary>
        void InsertUserBillingentity(DataBase dataBase, DbTransaction tran, UserBillingentityInfo userBillingentityInfo, string whLoginID);

        /// <summary>
        /// Inserts the user billingentity by billingentity ID.
        /// </summary>
        int InsertUserBillingentityByBillingentityID(DataBase dataBase, DbTransaction tran, List<UserBillingentityInfo> userBillingentityInfoList, string whLoginID);
    }
}
