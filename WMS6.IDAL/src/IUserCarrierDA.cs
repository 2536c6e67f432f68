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
    /// Data access of user carrier.
    /// </summary>
    public interface IUserCarrierDA
    {
        /// <summary>
        /// Deletes the user carrier.
        /// </summary>
        int DeleteUserCarrier(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Deletes the user carrier.
        /// </summary>
        void DeleteUserCarrier(DataBase dataBase, DbTransaction tran, string userID, string carrierID, string whLoginID);

        /// <summary>
        /// Deletes the user carrier by carrier ID.
        /// </summary>
        void DeleteUserCarrierByCarrierID(DataBase dataBase, DbTransaction tran, string entityID, string whLoginID);

        /// <summary>
        /// Gets authorization user by carrier ID.
        /// </summary>
        DataSet GetAuthorizationUserByCarrierID(string entityID, string whLoginID);

        /// <summary>
        /// Gets authorized carrier by user ID.
        /// </summary>
        List<UserCarrierInfo> GetAuthorizedCarrierByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets unauthorized carrier by user ID.
        /// </summary>
        List<UserCarrierInfo> GetUnauthorizedCarrierByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets user carrier info by carrier i dand user ID.
        /// </summary>
        List<UserCarrierInfo> GetUserCarrierInfoByCarrierIDandUserID(string entityID, string whLoginID);

        /// <summary>
        /// Inserts the user carrier.
        /// </summary>
        void InsertUserCarrier(DataBase dataBase, DbTransaction tran, UserCarrierInfo userCarrierInfo, string whLoginID);

        /// <summary>
        /// Inserts the user carrier by carrier ID.
        /// </summary>
        int InsertUserCarrierByCarrierID(DataBase dataBase, DbTransaction tran, List<UserCarrierInfo> userCarrierInfoList, string whLoginID);
    }
}
