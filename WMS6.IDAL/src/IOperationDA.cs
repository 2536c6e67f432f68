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
    /// Data access of operation.
    /// </summary>
    public interface IOperationDA
    {
        /// <summary>
        /// Checks whether the operation with this ID already exists.
        /// </summary>
        bool CheckOperationIDUnique(DataBase dataBase, DbTransaction tran, string operationID, string whLoginID);

        /// <summary>
        /// Deletes the operation.
        /// </summary>
        int DeleteOperation(DataBase dataBase, DbTransaction tran, List<string> IDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all operation rows.
        /// </summary>
        DataSet GetAllOperation(string whLoginID);

        /// <summary>
        /// Gets the operation by its ID.
        /// </summary>
        OperationInfo GetOperationByID(string operationID, string whLoginID);

        /// <summary>
        /// Gets the operation by its ID.
        /// </summary>
        OperationInfo GetOperationByID(DataBase dataBase, DbTransaction tran, string operationID, string whLoginID);

        /// <summary>
        /// Gets the operation rows that match the where-clause list.
        /// </summary>
        DataSet GetOperationByQueryList(List<string> sqlWhere, OperationQueryEntity operationQuery, string whLoginID);

        /// <summary>
        /// Inserts the operation.
        /// </summary>
        int InsertOperation(DataBase dataBase, DbTransaction tran, OperationInfo operationInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the operation.
        /// </summary>
        int UpdateOperation(DataBase dataBase, DbTransaction tran, OperationInfo operationInfo, List<string> dataBaseID);
    }
}
