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
    /// Data access of user mst.
    /// </summary>
    public interface IUserMstDA
    {
        /// <summary>
        /// Checks whether the user has the given function of the given menu.
        /// </summary>
        bool CheckUserFunctionID(string userID, string functionID, string menuID, string whLoginID);

        /// <summary>
        /// Checks whether the user mst with this ID already exists.
        /// </summary>
        bool CheckUserMstIDUnique(string userID, string whLoginID);

        /// <summary>
        /// Checks whether the user mst with this ID already exists.
        /// </summary>
        bool CheckUserMstIDUnique(DataBase dataBase, DbTransaction tran, string userID, string whLoginID);

        /// <summary>
        /// Deletes the user mst.
        /// </summary>
        int DeleteUserMst(DataBase dataBase, DbTransaction tran, List<string> userIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all user mst rows.
        /// </summary>
        DataSet GetAllUserMst(string whLoginID);

        /// <summary>
        /// Gets all user mst rows.
        /// </summary>
        DataSet GetAllUserMst(DataBase dataBase, DbTransaction tran, string whLoginID);

        /// <summary>
        /// Gets the user mst by its ID.
        /// </summary>
        UserMstInfo GetUserMstByID(string userID, string whLoginID);

        /// <summary>
        /// Gets the user mst by its ID.
        /// </summary>
        UserMstInfo GetUserMstByID(DataBase dataBase, DbTransaction tran, string userID, string whLoginID);

        /// <summary>
        /// Gets the user mst rows that match the where-clause list.
        /// </summary>
        DataSet GetUserMstByQueryList(List<string> list, UserMstQueryEntity userMstQuery, string whLoginID);

        /// <summary>
        /// Inserts the user mst.
        /// </summary>
        int InsertUserMst(UserMstInfo userMstInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the user mst.
        /// </summary>
        int UpdateUserMst(UserMstInfo userMstInfo, List<string> dataBaseID);
    }
}
