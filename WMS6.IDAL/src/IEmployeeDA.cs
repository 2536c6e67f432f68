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
    /// Data access of employee.
    /// </summary>
    public interface IEmployeeDA
    {
        /// <summary>
        /// Checks whether the employee with this ID already exists.
        /// </summary>
        bool CheckEmployeeIDUnique(string employeeID, string whLoginID);

        /// <summary>
        /// Deletes the employee.
        /// </summary>
        int DeleteEmployee(DataBase dataBase, DbTransaction tran, List<string> employeeIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all employee rows.
        /// </summary>
        DataSet GetAllEmployee(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the employee by its ID.
        /// </summary>
        EmployeeInfo GetEmployeeByID(string employeeID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the employee by its ID.
        /// </summary>
        EmployeeInfo GetEmployeeByID(DataBase dataBase, DbTransaction tran, string employeeID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Gets the employee rows that match the where-clause list.
        /// </summary>
        DataSet GetEmployeeByQueryList(List<string> queryColumn, EmployeeQueryEntity employeeQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>
        /// Inserts the employee.
        /// </summary>
        int InsertEmployee(EmployeeInfo employeeInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the employee.
        /// </summary>
        int UpdateEmployee(EmployeeInfo employeeInfo, List<string> dataBaseID);
    }
}
