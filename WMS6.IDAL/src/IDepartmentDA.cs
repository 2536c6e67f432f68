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
    /// Data access of department.
    /// </summary>
    public interface IDepartmentDA
    {
        /// <summary>
        /// Checks whether the department with this ID already exists.
        /// </summary>
        bool CheckDepartmentIDUnique(string departmentID, string whLoginID);

        /// <summary>
        /// Deletes the department.
        /// </summary>
        int DeleteDepartment(DataBase dataBase, DbTransaction tran, List<string> departmentIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all department rows.
        /// </summary>
        DataSet GetAllDepartment(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the department by its ID.
        /// </summary>
        DepartmentInfo GetDepartmentByID(string departmentID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the department by its ID.
        /// </summary>
        DepartmentInfo GetDepartmentByID(DataBase dataBase, DbTransaction tran, string departmentID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the department rows that match the where-clause list.
        /// </summary>
        DataSet GetDepartmentByQueryList(List<string> queryList, WMS6.Common.DepartmentQuerEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the department.
        /// </summary>
        int InsertDepartment(DepartmentInfo info, List<string> dataBaseID);

        /// <summary>
        /// Updates the department.
        /// </summary>
        int UpdateDepartment(DepartmentInfo departmentInfo, List<string> dataBaseID);
    }
}
