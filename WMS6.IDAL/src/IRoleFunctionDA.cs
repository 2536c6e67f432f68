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
    /// Data access of role function.
    /// </summary>
    public interface IRoleFunctionDA
    {
        /// <summary>
        /// Deletes the role function.
        /// </summary>
        void DeleteRoleFunction(DataBase dataBase, DbTransaction tran, List<string> roleID);

        /// <summary>
        /// Deletes the role function.
        /// </summary>
        void DeleteRoleFunction(DataBase dataBase, DbTransaction tran, List<string> functionIDs, string roleID);

        /// <summary>
        /// Deletes the role operation.
        /// </summary>
        void DeleteRoleOperation(DataBase dataBase, DbTransaction tran, List<string> roleID);

        /// <summary>
        /// Deletes the role operation.
        /// </summary>
        void DeleteRoleOperation(DataBase dataBase, DbTransaction tran, List<string> operationIDs, string roleID);

        /// <summary>
        /// Gets all function list rows.
        /// </summary>
        DataSet GetAllFunctionList();

        /// <summary>
        /// Gets operation by user ID and function ID.
        /// </summary>
        DataSet GetOperationByUserIDAndFunctionID(string userID, string functionID);

        /// <summary>
        /// Gets role and role function data by role ID.
        /// </summary>
        DataSet GetRoleAndRoleFunctionDataByRoleId(string roleId);

        /// <summary>
        /// Gets role function data.
        /// </summary>
        DataSet GetRoleFunctionData(string id, string userLanguage, string type);

        /// <summary>
        /// Gets role menu data.
        /// </summary>
        DataSet GetRoleMenuData(string roleID, string userLanguage, string isShowQuery, string currentWH);

        /// <summary>
        /// Gets WH data by user ID.
        /// </summary>
        DataSet GetWHDataByUserID(string userID);

        /// <summary>
        /// Inserts the role function.
        /// </summary>
        void InsertRoleFunction(DataBase dataBase, DbTransaction tran, RoleFunctionInfo roleFunctionInfo);

        /// <summary>
        /// Inserts the role operation.
        /// </summary>
        void InsertRoleOperation(DataBase dataBase, DbTransaction tran, RoleOperationInfo roleOperationInfo);
    }
}
