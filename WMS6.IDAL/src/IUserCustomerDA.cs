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
    /// Data access of user customer.
    /// </summary>
    public interface IUserCustomerDA
    {
        /// <summary>
        /// Deletes the user customer.
        /// </summary>
        int DeleteUserCustomer(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Deletes the user customer.
        /// </summary>
        void DeleteUserCustomer(DataBase dataBase, DbTransaction tran, string userID, string customerID, string whLoginID);

        /// <summary>
        /// Deletes the user customer by customer ID.
        /// </summary>
        void DeleteUserCustomerByCustomerID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID);

        /// <summary>
        /// Gets authorization user by customer ID.
        /// </summary>
        DataSet GetAuthorizationUserByCustomerID(string entityID, string whLoginID);

        /// <summary>
        /// Gets authorized customer by user ID.
        /// </summary>
        List<UserCustomerInfo> GetAuthorizedCustomerByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets customer by user ID.
        /// </summary>
        UserCustomerInfo GetCustomerByUserID(string userID);

        /// <summary>
        /// Gets unauthorized customer by user ID.
        /// </summary>
        List<UserCustomerInfo> GetUnauthorizedCustomerByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets user customer info by customer i dand user ID.
        /// </summary>
        List<UserCustomerInfo> GetUserCustomerInfoByCustomerIDandUserID(string entityID, string whLoginID);

        /// <summary>
        /// Inserts the user customer.
        /// </summary>
        void InsertUserCustomer(DataBase dataBase, DbTransaction tran, UserCustomerInfo userCustomerInfo, string whLoginID);

        /// <summary>
        /// Inserts the user customer by customer ID.
        /// </summary>
        int InsertUserCustomerByCustomerID(DataBase dataBase, DbTransaction tran, List<UserCustomerInfo> userCustomerInfoList, string whLoginID);
    }
}
