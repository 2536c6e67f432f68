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
    /// Data access of user vendor.
    /// </summary>
    public interface IUserVendorDA
    {
        /// <summary>
        /// Deletes the user vendor.
        /// </summary>
        int DeleteUserVendor(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>
        /// Deletes the user vendor.
        /// </summary>
        void DeleteUserVendor(DataBase dataBase, DbTransaction tran, string userID, string vendorID, string whLoginID);

        /// <summary>
        /// Deletes the user vendor by vendor ID.
        /// </summary>
        void DeleteUserVendorByVendorID(DataBase dataBase, DbTransaction tran, string vendorID, string whLoginID);

        /// <summary>
        /// Gets authorization user by vendor ID.
        /// </summary>
        DataSet GetAuthorizationUserByVendorID(string entityID, string whLoginID);

        /// <summary>
        /// Gets authorized vendor by user ID.
        /// </summary>
        List<UserVendorInfo> GetAuthorizedVendorByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets unauthorized vendor by user ID.
        /// </summary>
        List<UserVendorInfo> GetUnauthorizedVendorByUserID(string userID, string whLoginID);

        /// <summary>
        /// Gets user vendor info by vendor i dand user ID.
        /// </summary>
        List<UserVendorInfo> GetUserVendorInfoByVendorIDandUserID(string entityID, string whLoginID);

        /// <summary>
        /// Inserts the user vendor.
        /// </summary>
        void InsertUserVendor(DataBase dataBase, DbTransaction tran, UserVendorInfo userVendorInfo, string whLoginID);

        /// <summary>
        /// Inserts the user vendor by vendor ID.
        /// </summary>
        int InsertUserVendorByVendorID(DataBase dataBase, DbTransaction tran, List<UserVendorInfo> userVendorInfoList, string whLoginID);
    }
}
