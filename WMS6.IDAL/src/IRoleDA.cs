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
    /// Data access of role.
    /// </summary>
    public interface IRoleDA
    {
        /// <summary>
        /// Checks whether the role with this ID already exists.
        /// </summary>
        bool CheckRoleIDUnique(string roleID, string whLoginID);

        /// <summary>
        /// Checks whether the role with this ID already exists.
        /// </summary>
        bool CheckRoleIDUnique(DataBase dataBase, DbTransaction tran, string roleID, string whLoginID);

        /// <summary>
        /// Deletes the role.
        /// </summary>
        int DeleteRole(DataBase dataBase, DbTransaction tran, List<string> roleIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all role rows.
        /// </summary>
        DataSet GetAllRole(string whLoginID);

        /// <summary>
        /// Gets the role by its ID.
        /// </summary>
        RoleInfo GetRoleByID(string roleID, string whLoginID);

        /// <summary>
        /// Gets the role by its ID.
        /// </summary>
        RoleInfo GetRoleByID(DataBase dataBase, DbTransaction tran, string roleID, string whLoginID);

        /// <summary>
        /// Gets the role rows that match the where-clause list.
        /// </summary>
        DataSet GetRoleByQueryList(List<string> queryList, RoleQueryEntity queryEntity, string whLoginID);

        /// <summary>
        /// Inserts the role.
        /// </summary>
        int InsertRole(RoleInfo info, List<string> dataBaseID);

        /// <summary>
        /// Copies the role and its functions to a new role.
        /// </summary>
        void RoleCopy(DataBase dataBase, DbTransaction tran, string copyName, RoleInfo roleInfo);

        /// <summary>
        /// Updates the role.
        /// </summary>
        int UpdateRole(RoleInfo info, List<string> dataBaseID);
    }
}
